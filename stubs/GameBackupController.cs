// Plain stand-in for the cloud backup and its Facebook sign-in (none can be reached here): no
// data is ever loaded and nobody is signed in.
using System;
using System.Collections.Generic;

/// <summary>The cloud backup and its Facebook sign-in; no data is ever loaded.</summary>
public class GameBackupController
{
    public static event Action OnLoadDataComplete;

    public static GameBackupController Instance { get; } = new GameBackupController();

    public BackupInfor Infor { get; } = new BackupInfor();

    public void CheckLoginFacebook() { }
}

/// <summary>The purchases kept in the backup: what SetIap stored, nothing at start.</summary>
public class BackupInfor
{
    readonly Dictionary<string, bool> _iaps = new Dictionary<string, bool>();

    public bool GetIap(string id) => _iaps.TryGetValue(id, out bool owned) && owned;

    public void SetIap(string id, bool owned) { _iaps[id] = owned; }
}
