// Stand-in for the Kongregate plug-in (web portal API): the scene object the game keeps, and the
// leaderboard stat submission. Nothing is sent anywhere; each stat is recorded and printed.

using System.Collections.Generic;

public class Kongregate : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Every stat sent with SubmitStat, in order.
    /// </summary>
    public static readonly List<KeyValuePair<string, int>> SubmittedStats = new List<KeyValuePair<string, int>>();

    public static void SubmitStat(string statName, int value)
    {
        SubmittedStats.Add(new KeyValuePair<string, int>(statName, value));
        UnityEngine.Debug.Log("Kongregate stand-in: stat " + statName + " = " + value);
    }
}
