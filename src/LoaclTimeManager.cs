/*
 * A singleton that, once GetTime starts its coroutine, keeps the year, month and day fields
 * refreshed from the local clock every minute.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class LoaclTimeManager : Singleton<LoaclTimeManager>
{
    private static LoaclTimeManager _loaclTimeManager;

    public int year;
    public int month;
    public int day;


    void Awake()
    {

    }

    public void GetTime() {
        StartCoroutine("UpdateTime"); 
    }
    IEnumerator UpdateTime() {
        while (true)
        {
            Debug.Log("startTime");
            DateTime dateTime = System.DateTime.Now;
            // Waits until the next whole minute before the first refresh. For example, at Second
            // 45 it waits 15 seconds. The fields stay at zero until that wait ends.
            yield return new WaitForSeconds(60 - dateTime.Second);
            while (true)
            {
                dateTime = System.DateTime.Now;
                year = dateTime.Year;
                month = dateTime.Month;
                day = dateTime.Day;
                yield return new WaitForSeconds(60);
            }
        }
    }
}
