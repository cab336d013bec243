/*
 * Publishes the most recently awakened instance through a static field, along with two sprite
 * arrays, and declares a serializable score record.
 */
using UnityEngine;

public class SritsManager : MonoBehaviour
{
    public static SritsManager _sritsManager;
    public Sprite[] blackSprites, whiteSprites;
    void Awake()
    {
        _sritsManager = this;
    }

  
}
[System.Serializable]
public class SCORE
{
    public float value, times;
    public int index;
}
