/*
 * Gives the current time as seconds since the Unix epoch. Time returns the stored InternetTime
 * when LoadingType is set and that time is positive; otherwise it returns the device clock
 * converted to UTC.
 */
using UnityEngine;
using System;

public class TimeUtility:MonoBehaviour
{
    public static double internetTime=0;
    static bool loadingType = true;
    public static bool LoadingType
    {
        get { return loadingType; }
        set { loadingType = value; }
    }
	public static double  Time {
		get {
            // An internet time of 0, the default, counts as not set.
            if (LoadingType && InternetTime > 0)
            {
                return InternetTime;
            }
            return LocalTime;
		}		
	}

    public static double LocalTime
    {
        get
        {
            return GetTimeInSecond(System.DateTime.Now.ToUniversalTime());
        }
    }

    public static double InternetTime
    {
        get { return internetTime; }
        set { internetTime = value; }
    }

	private static double GetTimeInSecond( DateTime d )
	{
        return (d - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
	}

}
