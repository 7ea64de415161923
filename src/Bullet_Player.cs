/*
 * Fires the player's bullets on a timer from this object's position. Each frame it checks whether
 * a shot is due and, when no win screen shows, reads the weapon id and status from
 * PlayerControler.Ins to choose how many bullets of list entry id to spawn, where, and the delay
 * after the next shot. Status 1 or below fires one bullet, 2 fires two, 3 fires three and 4 fires
 * four, while 5 fires entry 3 at a fixed fast rate whatever the id. Ins points at the last
 * instance to run Awake.
 */
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;

public class Bullet_Player : MonoBehaviour
{
    public static Bullet_Player Ins;
    /// <summary>
    /// Prefabs indexed by weapon id 0 to 2, plus entry 3 for status 5, so it needs four entries
    /// once status 5 is reached.
    /// </summary>
    public List<GameObject> bullet_player;
    Transform _trans;
    private float nextFire = 0.0f;
    /// <summary>
    /// Each shot sets this, and the gap after the following shot uses it, as traced in Update.
    /// </summary>
    public float fireRate = 0.5f;
    /// <summary>
    /// Overwritten from PlayerControler.Ins.id before each due shot, so a value set elsewhere lasts
    /// only until then.
    /// </summary>
    public int IDBull = 0;
    void Awake ()
    {
        Ins=this;
        // Caches the transform for the many Spawn calls below.
        _trans = transform;
    }

    void Update ()
	{
        // Polled once a frame, so real gaps round up to whole frames; at 60 frames a second a 0.05
        // rate fires about every third or fourth frame.
        if (Time.time > nextFire )
        {
            // Uses the rate left by the previous shot, and the case below sets the new one
            // afterwards, so a change shows one shot late: at rate 0.3, on switching to status 5,
            // the first status-5 shot comes 0.3 after the last, the next 0.3 later, and only then
            // do 0.05 gaps start.
            nextFire = Time.time + fireRate ;
            // The timer has already moved on, so shots skipped while the win screen shows do not
            // pile up.
            if (ManagerController.Instance.isShowWin == false)
            {
                IDBull = PlayerControler.Ins.id;
                // Status 1 or below, 0 and negative values included, fires a single bullet.
                if (PlayerControler.Ins.status <= 1)
                {
                    // An id outside 0 to 2 matches no case for statuses up to 4, so no sound plays
                    // and nothing spawns, though the timer has advanced.
                    switch (IDBull)
                    {
                        case 0:
                            fireRate = 0.3f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position, _trans.rotation);
                            break;
                        case 1:
                            fireRate = 0.15f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position, _trans.rotation);
                            break;
                        case 2:
                            fireRate = 0.25f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position, _trans.rotation);
                            break;
                    }
                }
                else if (PlayerControler.Ins.status == 2)
                {
                    switch (IDBull)
                    {
                        case 1:
                            fireRate = 0.15f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            // Subtracting (0.2,0,0) places a bullet 0.2 left of the gun;
                            // subtracting (-0.2,0,0) places one 0.2 right.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f, 0, 0), _trans.rotation);
                            break;
                        case 2:
                            fireRate = 0.3f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f, 0, 0), _trans.rotation);
                            break;
                        case 0:
                            fireRate = 0.35f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f, 0, 0), _trans.rotation);
                            break;
                    }
                }
                else if (PlayerControler.Ins.status == 3)
                {
                    switch (IDBull)
                    {
                        case 1:
                            fireRate = 0.15f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            // Quaternion.Euler gives an absolute 20-degree turn about z, not one
                            // relative to this object's rotation; only the middle bullet uses the
                            // gun's rotation.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f, 0, 0), Quaternion.Euler(new Vector3(0, 0, 20)));
                            bullet_player[IDBull].Spawn(_trans.position, _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f, 0, 0), Quaternion.Euler(new Vector3(0, 0, -20)));
                            break;
                        case 2:
                            fireRate = 0.2f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f, 0, 0), _trans.rotation);
                            // Subtracting (0,-0.3,0) puts the middle bullet 0.3 above the gun,
                            // ahead of the side pair.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0, -0.3f, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f, 0, 0), _trans.rotation);
                            break;
                        case 0:
                            fireRate = 0.3f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            // Side bullets sit 0.4 left and right here, against 0.2 for the other
                            // ids.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f + 0.2f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position, _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f - 0.2f, 0, 0), _trans.rotation);
                            break;
                    }
                }
                else if (PlayerControler.Ins.status == 4)
                {
                    switch (IDBull)
                    {
                        case 1:
                            fireRate = 0.15f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            // Four bullets at x offsets -0.25, -0.15, 0.15 and 0.25, the outer two
                            // turned by an absolute 20 degrees about z, outward.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f + 0.05f, 0, 0), Quaternion.Euler(new Vector3(0, 0, 20)));
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.1f + 0.05f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.1f - 0.05f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f - 0.05f, 0, 0), Quaternion.Euler(new Vector3(0, 0, -20)));
                            break;
                        case 2:
                            fireRate = 0.2f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.2f + 0.05f, 0, 0), _trans.rotation);
                            // The inner pair sits 0.1 to each side and 0.3 above the gun; the
                            // outer pair sits 0.25 to each side.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.1f, -0.3f, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.1f, -0.3f, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.2f - 0.05f, 0, 0), _trans.rotation);
                            break;
                        case 0:
                            fireRate = 0.3f;
                            SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                            // Offsets of 0.55 and 0.15 to each side on x.
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.4f + 0.15f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(0.1f + 0.05f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.1f - 0.05f, 0, 0), _trans.rotation);
                            bullet_player[IDBull].Spawn(_trans.position - new Vector3(-0.4f - 0.15f, 0, 0), _trans.rotation);
                            break;
                    }
                }
                else if (PlayerControler.Ins.status == 5)
                {
                    // Status 5 ignores the id and fires entry 3; any status above 5 fires nothing.
                    SoundController.Instance.PlaySoundEffect(Sounds.Danplayer);
                    bullet_player[3].Spawn(_trans.position, _trans.rotation);
                    fireRate = 0.05f;
                }
            }
        }
	}    
}
