/*
 * Routes top-bar buttons to the gift panel or the wheel. In the Home scene this goes through
 * StartManager, and in any other scene through PlayerControlManager, where the wheel is shown by
 * activating its _whell object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TopMoneyController : MonoBehaviour {

    public void Go2Box()
    {
        if (SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance._giftController.OpenGiftPanel();
        }
        else
        {
            PlayerControlManager.Instance._giftController.OpenGiftPanel();
        }

    }
    public void Go2Whell()
    {
        if(SceneManager.GetActiveScene().name == "Home")
        {
            StartManager.Instance.OpenWhell();
        }
        else
        {
            PlayerControlManager.Instance._whell.SetActive(true);
        }

    }
    
    void Start () {
		
	}
	
	
	void Update () {
		
	}
}
