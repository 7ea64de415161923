/*
 * Returns this pooled effect to the pool Destroytime seconds after each enable.
 */
using UnityEngine;

public class explosions_script : MonoBehaviour {
    public float Destroytime;

   
    private void OnEnable()
    {
        Invoke("Destroyobj", Destroytime);
    }

    void Destroyobj()
    {
        ObjectPoolExtensions.Recycle(this.gameObject);
    }

    private void OnDisable()
    {
    }
}
