/*
 * Fires rocket salvos on a repeating timer while the component is enabled. Each salvo spawns six
 * rockets at this object's position. DOTween then moves each rocket over 0.5 seconds to its own
 * offset, three to the right and three mirrored to the left.
 */
using UnityEngine;
using DG.Tweening;

public class DanRocket : MonoBehaviour
{
    public GameObject rocket;

    void InstanceRocket()
    {
        
            // The targets are computed from the position at spawn time, so the rockets settle
            // relative to where the launcher was when the salvo fired.
            rocket.Spawn(transform.position, transform.rotation).transform.DOMove(transform.position + new Vector3(0.2f, -0.4f , 0), 0.5f);
            rocket.Spawn(transform.position, transform.rotation).transform.DOMove(transform.position + new Vector3(0.6f, -0.4f , 0), 0.5f);
            rocket.Spawn(transform.position, transform.rotation).transform.DOMove(transform.position + new Vector3(0.4f, -0.1f , 0), 0.5f);

            rocket.Spawn(transform.position, transform.rotation).transform.DOMove((transform.position + new Vector3(-0.2f, -0.4f, 0)),0.5f);
            rocket.Spawn(transform.position, transform.rotation).transform.DOMove((transform.position + new Vector3(-0.6f, -0.4f, 0)),0.5f);
            rocket.Spawn(transform.position, transform.rotation).transform.DOMove((transform.position + new Vector3(-0.4f, -0.1f, 0)),0.5f);
    }
    private void OnEnable()
    {
        // The first salvo comes after 0.5 seconds and the rest every 0.8 seconds, until OnDisable
        // cancels the timer.
        InvokeRepeating("InstanceRocket",0.5f,0.8f);
    }

    private void OnDisable()
    {
        CancelInvoke("InstanceRocket");
    }
}
