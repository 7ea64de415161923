/*
 * Publishes the instance awakened last through Ins, giving other scripts its LvBull text.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayCanvas : MonoBehaviour
{
    public static GamePlayCanvas Ins;
    public Text LvBull;

    void Awake()
    {
        Ins = this;
    }
}
