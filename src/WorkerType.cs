/*
 * The five worker roles: miner, smelter, blacksmith, enchanter and merchant.
 */
using UnityEngine;

public enum WorkerType
{
	miner,
	smelter,
	blacksmith,
	enchanter,
	merchant
}
