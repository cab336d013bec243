/*
 * Hides this object four seconds after each enable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MaskController : MonoBehaviour {
    bool isStart;
    float countTime;
    void OnEnable()
    {
        isStart = true;
        countTime = 0;
    }
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(isStart)
        {
            if (countTime >= 4)
            {
                isStart = false;
                countTime = 0;
                gameObject.SetActive(false);
            }
            else
            {
                // Unscaled time keeps the count going while Time.timeScale is zero, so the mask
                // still clears during a pause.
                countTime += Time.unscaledDeltaTime;
            }
        }
	}
}
