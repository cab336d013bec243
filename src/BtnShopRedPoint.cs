/*
 * Shows _redPoint once per calendar day until ClosePointFunc dismisses it, and shows _tel only
 * when the SDK query in OnEnable returns "1".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BtnShopRedPoint : MonoBehaviour {

    public GameObject _redPoint;

    bool needOpen
    {
        // The key is today's date string and a stored 1 means dismissed, so each new date starts
        // unset and reads true.
        get { return PlayerPrefs.GetInt(DateTime.Now.ToShortDateString(),0)==0; }
        set { PlayerPrefs.SetInt(DateTime.Now.ToShortDateString(),value ?0:1); }
    }

    public GameObject _tel;
	// Use this for initialization
	void Start () {
        Debug.Log( DateTime.Now.ToShortDateString());
        _redPoint.SetActive(needOpen);
	}

    public void ClosePointFunc()
    {
        needOpen = false;
        _redPoint.SetActive(false);
    }

    void OnEnable()
    {
        // Only the first element of the returned array is checked.
        string state = UnityCallSDK.U3dCallSDKReturnString(ADsID.kefu, new object[] { })[0];
        _tel.SetActive(state == "1");
    }
	// Update is called once per frame
	void Update () {
		
	}
}
