/*
 * Scrolls the background texture vertically and, on each enable, picks one of two materials at
 * random together with its matching companion object.
 */
using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    public GameObject matphu1;
    public GameObject matphu2;
    void OnEnable()
    {
        // The integer form of Random.Range excludes its maximum, so this gives 0 or 1 with equal
        // odds.
        int idrandommap = Random.Range(0, 2);
        if (idrandommap == 1)
        {
            GetComponent<MeshRenderer>().material = mat1;
            matphu1.SetActive(true);
            matphu2.SetActive(false);
        }
        else
        {
            GetComponent<MeshRenderer>().material = mat2;
            matphu2.SetActive(true);
            matphu1.SetActive(false);
        }
    }
        public float speed = 0.5f;

    // Update is called once per frame
    void Update()
    {
        // The offset is absolute, not accumulated: Time.time 10 at speed 0.5 gives 5. It stops
        // moving while timeScale is 0.
        float offset = Time.time * speed;
        GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, offset);
    }

}
