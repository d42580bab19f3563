using UnityEngine;

public class StringUtils : MonoBehaviour
{
	/// <summary>
	/// Null and empty both return an empty string; only the first character changes case.
	/// </summary>
	public static string UppercaseFirst (string s)
	{
		// Check for empty string.
		if (string.IsNullOrEmpty (s)) {
			return string.Empty;
		}
		// Return char and concat substring.
		return char.ToUpper (s [0]) + s.Substring (1);
	}
}
