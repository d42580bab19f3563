/*
 * Keeps one SharedEffect per TargetType, each on its own child GameObject named after the target
 * and created in Awake. The indexer and the define and remove methods forward to the effect at the
 * target's integer value, so TargetType values must run from 0 to count minus 1, as their defaults
 * do. UpdateTD makes each effect recompute even when it is not stale.
 */
using UnityEngine;
using System;

namespace SharedEffect
{
	public class SharedEffectModel : MonoBehaviour
	{

		private SharedEffect[] sharedEffectArray;
		
		public void UpdateTD ()
		{
			foreach (SharedEffect sharedEffect in sharedEffectArray) {
				sharedEffect.RefreshValue ();
			}
		}
		
		public double this [TargetType type]{
			get { return sharedEffectArray [(int)type].Value; }
		}
		
		public void DefineAddValue (TargetType target, SourceType source, double value)
		{
			sharedEffectArray [(int)target].DefineAddValue (source, value);
		}
		
		public void RemoveAddValue (TargetType target, SourceType source)
		{
			sharedEffectArray [(int)target].RemoveAddValue (source);
		}
		
		public void DefineMultValue (TargetType target, SourceType source, double value)
		{
			sharedEffectArray [(int)target].DefineMultValue (source, value);
		}

		public void RemoveMultValue (TargetType target, SourceType source)
		{
			sharedEffectArray [(int)target].RemoveMultValue (source);
		}

		void Awake ()
		{
			// The array size follows the TargetType member count, so adding a target grows it.
			sharedEffectArray = new SharedEffect[Enum.GetValues (typeof(TargetType)).Length];
			foreach (TargetType type in Enum.GetValues(typeof(TargetType))) {
				GameObject objWithSharedEffect = new GameObject(type.ToString());
				SharedEffect sharedEffect = objWithSharedEffect.AddComponent<SharedEffect>();
				objWithSharedEffect.transform.SetParent(transform);
				sharedEffectArray[(int)type] = sharedEffect;
			}
		}

	}

}
