/*
 * TapIAP plays whatever AudioSource is assigned to _tapIAP.
 */
using UnityEngine;

public class SoundMusicManager : MonoBehaviour
{
    public AudioSource _tapIAP;

    /// <summary>
    /// 商店按钮音效
    /// </summary>
    public void TapIAP()
    {
        _tapIAP.Play();
    }
}
