using UnityEngine;
using UnityEngine.UI;

public class CompanyName : MonoBehaviour {
    public Text _name;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        _name.text = Singleton<UnityCallSDK>.Instance.companyName;
	}
}
