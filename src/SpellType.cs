/*
 * Spell kinds, numbered from 1 instead of the default 0.
 */
using UnityEngine;

public enum SpellType {
	PowerUp = 1,
	QualityCertification,
	ForgeMaster,
	MagicMaster,
	Crystalisation,
	BulkSale,
	spell7
}
