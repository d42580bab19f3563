namespace Utility
{
	/// <summary>
	/// Interface for progression algorithm.
	/// </summary>
    public interface IProgression
    {
		/// <summary>
		/// Gets the value at the current level.
		/// </summary>
		/// <returns>The value.</returns>
		/// <param name="level">Current Level</param>
		double GetValue(double level);
    }
}
