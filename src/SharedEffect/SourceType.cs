/*
 * Sources whose values a shared effect combines.
 */
using UnityEngine;

namespace SharedEffect
{
	public enum SourceType
	{
		baseValue,
		helm,
		lefthand,
		righthand,
		chest,
		leg,
		potionBuff
	}
}
