// Plain stand-in for the games service's leaderboard (none can be reached here): it records what
// was asked and signs nobody in.
using System.Collections.Generic;

/// <summary>The leaderboard of the games service.</summary>
public class GPS
{
    public static GPS Ins { get; } = new GPS();

    public int LeaderboardShown { get; private set; }
    public List<KeyValuePair<string, long>> Posted { get; } = new List<KeyValuePair<string, long>>();

    public void ShowLearderboarchUI() { LeaderboardShown++; }

    public void PostToLeaderboard(long score, string leaderboardId) { Posted.Add(new KeyValuePair<string, long>(leaderboardId, score)); }
}
