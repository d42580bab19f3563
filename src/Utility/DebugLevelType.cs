/*
 * Severity levels for debug output: log, warning and error.
 */
namespace Utility
{
	public enum DebugLevelType
	{
		Log,
		Warning,
		Error
	}
}
