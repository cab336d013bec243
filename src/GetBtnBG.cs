/*
 * Shows _getBG on the first Update after this object becomes active and hides it again when this
 * component is disabled.
 */
using UnityEngine;

public class GetBtnBG : MonoBehaviour {
    public GameObject _getBG;
    bool hasOpend;
	void Start () {
	
	}
	
	void Update () {
	    if(gameObject.activeInHierarchy)
        {
            if (!hasOpend)
            {
                hasOpend = true;
                _getBG.SetActive(true);
            }
        }

	}

    void OnDisable()
    {
        hasOpend = false;
        _getBG.SetActive(false);
    }
}
