using UnityEngine;

/// <summary>
/// While shake is above 0 the camera jitters by up to that much and shake decays to 0; then the
/// camera is back in its place.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public static CameraShake Ins;
    public float shake;
    public float decrease = 0.5f;
    private Vector3 _origin;

    void Awake()
    {
        Ins = this;
        _origin = transform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            transform.localPosition = _origin + new Vector3(Random.Range(-shake, shake), Random.Range(-shake, shake), 0);
            shake -= decrease * Time.deltaTime;
        }
        else
        {
            shake = 0;
            transform.localPosition = _origin;
        }
    }
}
