using UnityEngine;

/// <summary>
/// Available spell slots.
/// </summary>
public enum SpellType {
	spell1,
	spell2,
	spell3,
	spell4,
	spell5,
	spell6,
	spell7
}
