/*
 * A component holding one object reference, which Main's builder assigns inactive.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{
    //视频广告按钮
    public GameObject shiPinGuangGao;
}
