using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Interface for all class who implement upgrade.
/// </summary>
public interface IUpgrade
{
	/// <summary>
	/// Raised when the upgrade changes so listeners can redraw.
	/// </summary>
	UnityEvent UpgradeChanged { get; }

	/// <summary>
	/// Gets the level of the upgrade.
	/// </summary>
	/// <value>The level.</value>
	int Level { get; }

	/// <summary>
	/// Gets the name of the upgrade.
	/// </summary>
	/// <value>The name.</value>
	string Name { get; }

	/// <summary>
	/// Gets the definition of the upgrade.
	/// </summary>
	/// <value>The definition.</value>
	string Definition { get; }

	/// <summary>
	/// Gets the cost of the upgrade.
	/// </summary>
	/// <value>The cost.</value>
    double Cost { get; }
	
	/// <summary>
	/// Gets the power of the upgrade.
	/// </summary>
	/// <value>The power.</value>
	double Power { get; }
	
	/// <summary>
	/// Determines if the upgrade is affordable
	/// </summary>
    bool CanUpgrade(int multiplier);
	
	/// <summary>
	/// Apply the upgrade effect
	/// </summary>
    void ApplyUpgrade(int multiplier);
	
	/// <summary>
	/// Reloads the data from model.
	/// </summary>
	void ReloadData();
}
