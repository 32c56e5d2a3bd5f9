using System;

/// <summary>
/// A countdown in seconds kept by the TimeManager; onFinish runs each time it reaches 0, and
/// setting a new time starts it again.
/// </summary>
public class MyTime
{
    public float currentTime;
    public Action onFinish;
}
