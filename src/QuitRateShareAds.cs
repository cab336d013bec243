/*
 * Button handlers: QuitGame exits the application; RateGame does nothing.
 */
using UnityEngine;

public class QuitRateShareAds : MonoBehaviour
{
    public void QuitGame()
    {
        Application.Quit();
    }
    public void RateGame()
    {
    }
}
