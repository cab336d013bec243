/*
 * Holds a single static pause flag, which starts false.
 */
using UnityEngine;

public class BadLogic : MonoBehaviour
{
    //游戏暂停（插屏广告时）
    public static bool pause;
}
