using UnityEngine;

/// <summary>
/// Build type for the platform
/// </summary>
public enum BuildType
{
	/// <summary>
	/// Target platform of the build.
	/// </summary>
	Android,
	IOS,
	Kongregate,
	CalroZa,
	test
}
