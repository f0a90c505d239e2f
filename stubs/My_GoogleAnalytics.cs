// Stand-in for the analytics service: logs each event and keeps the list of them.
using System.Collections.Generic;
using UnityEngine;

public class My_GoogleAnalytics
{
    public static My_GoogleAnalytics Instance { get; } = new My_GoogleAnalytics();
    public readonly List<string> events = new List<string>();

    public void Send_Score(int score) => Log("Send_Score " + score);

    public void We_Showed_Button_Reward(bool showed) => Log("We_Showed_Button_Reward " + showed);

    void Log(string analytics_event)
    {
        events.Add(analytics_event);
        Debug.Log("Analytics: " + analytics_event);
    }
}
