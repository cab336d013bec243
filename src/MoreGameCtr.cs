/*
 * Shows this object only when the SDK query with code 902 returns "1", and on click calls the SDK
 * with the same code.
 */
using UnityEngine;

public class MoreGameCtr : MonoBehaviour {
    //0代表不开启，1代表开启
    string _state = string.Empty;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnEnable()
    {
        Debug.Log("更多游戏查询状态");
        _state = UnityCallSDK.U3dCallSDKReturnString(902 + "", new object[0])[0];
        gameObject.SetActive(_state == "1");
    }

    public void BtnFunc()
    {
        // Queries again if OnEnable has not filled _state.
        if (string.IsNullOrEmpty(_state))
        {
            _state = UnityCallSDK.U3dCallSDKReturnString(902 + "", new object[0])[0];
        }
        if (_state == "1")
        {
            UnityCallSDK.U3dCallSDK(902 + "", new object[0]);
        }
    }
}
