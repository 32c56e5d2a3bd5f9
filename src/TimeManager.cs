/*
 * Keeps the countdowns AddTime hands out and, each frame, lowers every running one by the frame
 * time; the frame it runs out, it is set to zero and its onFinish is called once.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counts the game's countdowns down each frame.
/// </summary>
public class TimeManager : MonoBehaviour
{
    private static TimeManager instance;

    private List<MyTime> timeList = new List<MyTime>();

    public static TimeManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public MyTime AddTime(float time)
    {
        MyTime myTime = new MyTime();
        myTime.currentTime = time;
        timeList.Add(myTime);
        return myTime;
    }

    void Update()
    {
        // Looping over a copy lets onFinish add countdowns without breaking the loop.
        foreach (MyTime myTime in timeList.ToArray())
        {
            // Finished countdowns stay in the list; skipping them at zero keeps onFinish from
            // firing again.
            if (myTime.currentTime <= 0)
            {
                continue;
            }
            myTime.currentTime -= Time.deltaTime;
            if (myTime.currentTime <= 0)
            {
                // With 0.05 left and deltaTime 0.1, the value would be -0.05, so it is set to 0.
                myTime.currentTime = 0;
                if (myTime.onFinish != null)
                {
                    myTime.onFinish();
                }
            }
        }
    }
}
