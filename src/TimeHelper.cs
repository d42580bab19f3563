using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Utility;

/// <summary>
/// Measures elapsed real time from a per-platform clock so time keeps counting while the device
/// sleeps.
/// </summary>
public class TimeHelper : Singleton<TimeHelper>
{
	/// <summary>
	/// Set once the iOS native boot-time call reports -1; from then on the iOS path is skipped.
	/// </summary>
	static bool IOSException = false;
	[DllImport ("__Internal",EntryPoint="_GetIOSBootTimeMilliseconds")]
	extern static private long _GetIOSBootTimeMilliseconds();
	private static long timeAtStartup = 0;

	/// <summary>
	/// Returns real time since startup
	/// </summary>
	/// <value>The realtime since startup.</value>
	public static float realtimeSinceStartup {
		// Every branch must subtract timeAtStartup in the same unit Start stored it in:
		// seconds-times-1000 on web, milliseconds on Android and iOS, ticks elsewhere (1E7 ticks
		// per second).
		get {
			if (Application.isWebPlayer) {
				return Time.realtimeSinceStartup - timeAtStartup / 1000f;
			} else if (Application.platform == RuntimePlatform.Android) {
				return  (GetAndroidTimeSinceBoot() - timeAtStartup) / 1000f;
			} else if (Application.platform == RuntimePlatform.IPhonePlayer && !IOSException) {
				return  (GetEpochTimeMilliseconds() - GetIOSBootTimeMilliseconds() - timeAtStartup) / 1000f;
			} else {
				return  (DateTime.Now.Ticks - timeAtStartup) / 1E7f;
			}

		}
	}

	
	void Start ()
	{
		if (Application.isWebPlayer) {
			//elapsedRealtime in seconds no way to know true boot time need to use milliseconds for better precision
			timeAtStartup = (long)(Time.realtimeSinceStartup * 1000f);
		} else if (Application.platform == RuntimePlatform.Android) {
			//elapsedRealtime in milliseconds
			timeAtStartup = GetAndroidTimeSinceBoot ();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer && !IOSException) {
			//using milliseconds because of ios device sleeping when application lose focus
			timeAtStartup = GetEpochTimeMilliseconds () - GetIOSBootTimeMilliseconds ();
			// A failed native call has set ticks for the fallback branch; keep them.
			if (IOSException) {
				timeAtStartup = DateTime.Now.Ticks;
			}
		} else {
			//timeAtStartup Epoch time at startup in ticks
			timeAtStartup = DateTime.Now.Ticks;
		}
	}

	private static long GetIOSBootTimeMilliseconds ()
	{
		// -1 signals failure from the native call.
		long result = _GetIOSBootTimeMilliseconds();
		if(result == -1)
		{
			IOSException = true;
			Singleton<GAPeriodicReport>.Instance.ReportException("IOS Time Error", false);
			// After failure the fallback branch compares against ticks, so timeAtStartup is reset
			// to ticks here.
			timeAtStartup  = DateTime.Now.Ticks;
			return timeAtStartup;
		}
		else
		{
			// The native call is made a second time here rather than reusing the first result.
			return _GetIOSBootTimeMilliseconds();
		}
	}

	/// <summary>
	/// elapsedRealtime is milliseconds since boot and includes deep sleep.
	/// </summary>
	private static long GetAndroidTimeSinceBoot ()
	{
		using (AndroidJavaObject jo = new AndroidJavaObject ("android.os.SystemClock")) {
			return jo.CallStatic<long> ("elapsedRealtime");
		}
	}

	private static long GetEpochTimeMilliseconds ()
	{
		return (long)(DateTime.Now - new DateTime (1970, 1, 1,0,0,0,0)).TotalMilliseconds;
	}
}
