/*
 * The four item kinds: ore, ingot, equipment and crystal.
 */
using UnityEngine;

public enum ItemType
{
	Ore,
	Ingot,
	Equipment,
	Crystal
}
