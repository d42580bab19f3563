// Stand-in for the Google Analytics V3 plug-in (tracker component): nothing is sent anywhere; each
// call is recorded as one line in Sent and printed.

using System.Collections.Generic;
using System.Globalization;

public class GoogleAnalyticsV3 : UnityEngine.MonoBehaviour
{
    public string bundleVersion;

    /// <summary>
    /// One line per call, in order.
    /// </summary>
    public readonly List<string> Sent = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Record(string.Format(CultureInfo.InvariantCulture, "LogEvent category={0} action={1} label={2} value={3}",
            eventCategory, eventAction, eventLabel, value));
    }

    public void LogTiming(string timingCategory, long timingInterval, string timingName, string timingLabel)
    {
        Record(string.Format(CultureInfo.InvariantCulture, "LogTiming category={0} interval={1} name={2} label={3}",
            timingCategory, timingInterval, timingName, timingLabel));
    }

    public void LogException(string exceptionDescription, bool isFatal)
    {
        Record(string.Format(CultureInfo.InvariantCulture, "LogException description={0} fatal={1}",
            exceptionDescription, isFatal));
    }

    public void LogTransaction(string transactionId, string affiliation, double revenue, double tax, double shipping)
    {
        Record(string.Format(CultureInfo.InvariantCulture, "LogTransaction id={0} affiliation={1} revenue={2} tax={3} shipping={4}",
            transactionId, affiliation, revenue, tax, shipping));
    }

    private void Record(string line)
    {
        Sent.Add(line);
        UnityEngine.Debug.Log("Google Analytics stand-in: " + line);
    }
}
