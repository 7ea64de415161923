/*
 * Fires the player's bullet volleys on a 0.2-second repeat while the component is enabled.
 * PlayerControler.Ins.id picks the bullet prefab from bullet_player, and
 * PlayerControler.Ins.status picks the volley shape: one bullet, two parallel bullets, three
 * bullets or four bullets. Both values are read fresh for each volley, so upgrades and weapon
 * switches show up on the next shot. Nothing fires once the win screen is showing. The side
 * bullets are offset along x, and some are turned outward to form a fan.
 */
using System.Collections.Generic;
using UnityEngine;


public class DanPlayer : MonoBehaviour
{
    private float nextFire;
    
    public float fireRate = 0.5f;

    public List<GameObject> bullet_player;
    private int IDBull = 0;
    private void OnEnable()
    {
        // The first volley fires immediately and the rest follow every 0.2 seconds. The
        // CancelInvoke in OnDisable stops the repeat, so re-enabling does not stack a second
        // timer.
        InvokeRepeating("SpawnDan",0,0.2f);
    }

    private void OnDisable()
    {
        CancelInvoke("SpawnDan");
    }

    /// <summary>
    /// Spawns one volley on each call of the invoke above, every 0.2 s.
    /// </summary>
    private void SpawnDan()
    {
        if (ManagerController.Instance.isShowWin == false)
        {
            // The id must be a valid index into bullet_player. Status 2 and above only fire for
            // ids 0, 1 and 2; any other id fires nothing at those levels.
            IDBull = PlayerControler.Ins.id;
            if (PlayerControler.Ins.status <= 1)
            {
            
                bullet_player[IDBull].Spawn(transform.position, transform.rotation);
            }
            else if (PlayerControler.Ins.status == 2)
            {
                if (IDBull == 1)
                {
                    // Subtracting (0.2, 0, 0) shifts the spawn point left, and subtracting (-0.2,
                    // 0, 0) shifts it right, which gives two parallel bullets 0.4 apart.
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),transform.rotation );
                }
                else if (IDBull == 2)
                {
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),transform.rotation );
                }
                else if (IDBull == 0)
                {
                
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),transform.rotation );
                }
              
            }
            else if (PlayerControler.Ins.status == 3)
            {
                if (IDBull == 1)
                {
                    // The 3-radian limit is larger than the angle between up and the target (about
                    // 0.8 rad), so RotateTowards returns the target's direction at length 1.
                    // LookRotation then aims the bullet's forward axis that way, so the outer
                    // bullets leave on a tilted heading instead of the ship's rotation.
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(0.2f,1f,1f),3f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position,transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(-0.2f,1f,1f),3f,0f) ));
                }
                else if (IDBull == 2)
                {
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),transform.rotation);
                    // The id 2 middle bullet starts 0.3 ahead, because subtracting -0.3 on y moves
                    // it up, and all three bullets fly parallel.
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0 , -0.3f ,0),transform.rotation);
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),transform.rotation  );
                }
                else if (IDBull == 0)
                {
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(0.4f,1f,1f),1.5f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position,transform.rotation);
                    bullet_player[IDBull].Spawn(transform.position- new Vector3(-0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(-0.4f,1f,1f),1.5f,0f) ));
                }
            
            
            }
        
            else if ( PlayerControler.Ins.status >= 4)
            {
                // At status 4 and above, the volley has four bullets. Id 1 pairs two straight
                // inner bullets at ±0.1 with two tilted outer ones at ±0.2.
                if (IDBull == 1)
                {
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(0.3f,1f,1f),3f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position -new Vector3(0.1f , 0 ,0),transform.rotation);
                    bullet_player[IDBull].Spawn(transform.position -new Vector3(-0.1f , 0 ,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(-0.3f,1f,1f),3f,0f) ));
                }
                else if (IDBull == 2)
                {
                    // Id 2 places its inner pair 0.3 ahead at ±0.08 and its outer pair level with
                    // the ship at ±0.3, with no tilt.
                    bullet_player[IDBull].Spawn(transform.position- new Vector3(0.3f, 0,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.08f , -0.3f ,0),transform.rotation );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.08f , -0.3f ,0),transform.rotation  );
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(-0.3f , 0 ,0),transform.rotation  );
                }
                else if (IDBull == 0)
                {
                    // Id 0 tilts all four bullets. The outer targets use x ±0.4 with a 1.5-radian
                    // limit, and the inner ones use x ±0.2 with a 2-radian limit, giving a wider
                    // fan at the edges.
                    bullet_player[IDBull].Spawn(transform.position - new Vector3(0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(0.4f,1f,1f),1.5f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position -new Vector3(0.1f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(0.2f,1f,1f),2f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position -new Vector3(-0.1f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(-0.2f,1f,1f),2f,0f) ));
                    bullet_player[IDBull].Spawn(transform.position- new Vector3(-0.2f , 0 ,0),Quaternion.LookRotation(Vector3.RotateTowards(Vector3.up,new Vector3(-0.4f,1f,1f),1.5f,0f) ));
                }
            
            
            }
        }
    }
}
