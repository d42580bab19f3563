/*
 * Combines values keyed by source into one cached number: the additive values are summed, then the
 * sum is multiplied by each multiplier. Defining or removing an entry marks the cache stale, and
 * Value recomputes only when stale. The dictionaries are created in Awake, so define and remove
 * calls must come after it.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;

namespace SharedEffect
{
	public class SharedEffect : MonoBehaviour
	{
		Dictionary<SourceType, double> addValue;
		Dictionary<SourceType, double> multValue;
		
		
		private double m_Value;
		
		public double Value {
			get { 
				if (isValueNeedRefresh) {
					RefreshValue ();
				}
				return m_Value;
			}
		}
		
		private bool isValueNeedRefresh;

		
		public void RefreshValue ()
		{
			// Starts at 0, so with no additive source the result is 0 whatever the multipliers;
			// e.g. adds 2 and 3 with a multiplier of 1.5 give (2 + 3) × 1.5 = 7.5.
			m_Value = 0;
			foreach (double value in addValue.Values) {
				m_Value += value;
			}
			foreach (double value in multValue.Values) {
				m_Value *= value;
			}
			isValueNeedRefresh = false;
		}
		
		/// <summary>
		/// Redefining a source replaces its value rather than adding to it.
		/// </summary>
		public void DefineAddValue (SourceType source, double value)
		{
			if (addValue.ContainsKey (source)) {
				addValue [source] = value;
			} else {
				addValue.Add (source, value);
			}
			isValueNeedRefresh = true;
		}
		
		public void RemoveAddValue (SourceType source)
		{
			// Removing an absent source is ignored and leaves the cache flag as it was.
			if (addValue.ContainsKey (source)) {
				addValue.Remove (source);
				isValueNeedRefresh = true;
			}
		}
		
		public void DefineMultValue (SourceType source, double value)
		{
			if (multValue.ContainsKey (source)) {
				multValue [source] = value;
			} else {
				multValue.Add (source, value);
			}
			isValueNeedRefresh = true;
		}
		
		public void RemoveMultValue (SourceType source)
		{
			if (multValue.ContainsKey (source)) {
				multValue.Remove (source);
				isValueNeedRefresh = true;
			}
		}
		
		void Awake ()
		{
			addValue = new Dictionary<SourceType, double> ();
			multValue = new Dictionary<SourceType, double> ();	
		}

	}

}
