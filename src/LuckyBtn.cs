using UnityEngine;
using UnityEngine.UI;

public class LuckyBtn : MonoBehaviour
{

    // Use this for initialization
    void Awake()
    {
        if(PlayerPrefs.GetInt("playTime",0) >= 6)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
