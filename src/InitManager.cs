/*
 * At startup it caps the frame rate at 60 and waits two seconds before initializing the SDK. It
 * loads the Home scene one second after the SDK's completion callback fires.
 */
using UnityEngine.SceneManagement;

using UnityEngine;

public class InitManager : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
        Invoke("MyInitFunc", 2f);
    }


    void MyInitFunc()
    {
        Singleton<UnityCallSDK>.Instance.InitMessage(() =>
        {
            Invoke("LoadHome", 1f);
        });
    }

    void LoadHome()
    {
        SceneManager.LoadScene("Home");
    }
}
