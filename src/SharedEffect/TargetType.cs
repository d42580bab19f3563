/*
 * Targets of shared effects; their values index SharedEffectModel's array.
 */
using UnityEngine;

namespace SharedEffect
{
	public enum TargetType
	{
		player,
		shop,
		monster,
		boss
	}
}
