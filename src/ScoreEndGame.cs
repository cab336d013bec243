/*
 * A component holding two end-panel objects, both created inactive by Main.
 */
using UnityEngine;

public class ScoreEndGame : MonoBehaviour
{
    //双倍金币按钮
    public GameObject go;
    //大礼包按钮
    public GameObject GiftBags;
}
