/*
 * Runs a four-second reward shower once enabled: ten DropGen pieces appear at once, three to six
 * more drop from the top every 0.7s, and a random run of stars is reactivated every 0.8s.
 */
using UnityEngine;
using System.Collections.Generic;

public class DropEffectCtr : MonoBehaviour
{
    public GameObject _gen;
    System.Action addFunc;
	GameObject go;
    public List<GameObject> allStar;
    float starTime;
    int showStarNum;
    float genTime;

    int showGenNum;
    public Sprite _black;
    void OnEnable()
    {
        for (int i = 0; i < 10; i++)
        {
            go = Instantiate(_gen);
            go.transform.parent = transform;
            go.GetComponent<DropGen>().SetRandomPos();
        }

        Invoke("CloseSelf", 4);
    }

    void CloseSelf()
    {
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        TickStar();
        TickGen();
    }

    void TickStar()
    {
        if (starTime > 0.8f)
        {
            starTime = 0;
            // Integer Random.Range excludes the top, so between 10 and Count−1 of the first stars
            // are turned on. Each DropStar hides itself again after 0.42s.
            showStarNum = Random.Range(10, allStar.Count);
            for (int i = 0; i < showStarNum; i++)
            {
                allStar[i].SetActive(true);
            }
        }
        else
        {
            starTime += Time.deltaTime;
        }

    }


    void TickGen()
    {
        if (genTime > 0.7f)
        {
            genTime = 0;
            showGenNum = Random.Range(3, 7);
            for (int i = 0; i < showGenNum; i++)
            {
                go = Instantiate(_gen);
                go.transform.parent = transform;
                // Draws of 6 to 9 leave the sprite unset, while 0 to 5 use _black.
                go.GetComponent<DropGen>().SetTopRandomPos((Random.Range(0,10)>5 ? null : _black));
            }
        }
        else
        {
            genTime += Time.deltaTime;
        }
    }
}
