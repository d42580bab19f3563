using UnityEngine;

/// <summary>
/// Inventory display mode type.
/// </summary>
public enum InventoryDisplayModeType
{
	/// <summary>
	/// How much of the inventory is hidden.
	/// </summary>
	Classic,
	HideOre,
	HideOreNBar,
	Full
}
