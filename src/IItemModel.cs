/*
 * Read-only view of an item: its ids, item type, modifier, quantity, name, value and base value.
 */
using UnityEngine;

public interface IItemModel
{
	int ItemId { get; }
	int EnchantmentId { get; }
	int TypeId { get; }
	ItemType ItemType { get; }
	int Modifier { get; }
	long Quantity { get; }
	string Name { get; }
	double Value { get; }
	double BaseValue { get; }

}
