/*
 * Turns a count of seconds into compact text such as "1h05m09s", peeling off seconds, minutes and
 * hours with modulo and stopping as soon as the remainder is zero, so larger units appear only
 * when needed. PrintMinute does the same starting from minutes and drops the seconds.
 */
using UnityEngine;

public class NiceTime {

	public static string Print(long time) {
		if (time == 0) {
			return "0s";
		}

		string res = string.Empty;
		// e.g. 3909: 9s padded to "09s", then 65 minutes give "05m", then 1 hour gives "1h05m09s".
		res = (time % 60).ToString() + "s" + res;
		res = AddZero(time % 60, time / 60) + res;
		time = time / 60;

		if (time == 0) {
			return res;
		}

		res = (time % 60).ToString() + "m" + res;
		res = AddZero(time % 60, time / 60) + res;
		time = time / 60;

		if (time == 0) {
			return res;   
		}

		res = (time % 24).ToString() + "h" + res;
		res = AddZero(time % 24, time / 24) + res;
		time = time / 24;

		if (time == 0) {
			return res;
		}

		res = time.ToString() + "d" + res;

		return res;
	}

	public static string PrintMinute(long time) {
		// Anything under a minute prints "0m", since seconds are never shown here.
		if (time < 60L) {
			return "0m";
		}

		string res = string.Empty;
		time = time / 60L;

		if (time == 0) {
			return res;
		}

		res = (time % 60).ToString() + "m" + res;
		res = AddZero(time % 60, time / 60) + res;
		time = time / 60;

		if (time == 0) {
			return res;
		}

		res = (time % 24).ToString() + "h" + res;
		res = AddZero(time % 24, time / 24) + res;
		time = time / 24;

		if (time == 0) {
			return res;
		}

		res = time.ToString() + "d" + res;

		return res;
	}

	/// <summary>
	/// Pads to two digits only when a larger unit will be printed in front, so 65 gives "1m05s" but
	/// 5 stays "5s".
	/// </summary>
	private static string AddZero(long time, long afterTime) {
		if (time < 10 && afterTime > 0) {
			return "0";
		}

		return string.Empty;
	}
}
