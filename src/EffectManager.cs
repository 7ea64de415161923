using DG.Tweening;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the last instance to wake replaces any earlier one.
    /// </summary>
    public static EffectManager Ins;
    public GameObject hoimau, eatitem, khien, eatpearl, Bossdie;

    void Awake()
    {
        Ins = this;
    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
