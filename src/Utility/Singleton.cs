/*
 * Lazily finds and caches the scene's single instance of T. Instance searches the scene when
 * nothing is cached, then logs an error and returns null if none exists.
 */
using UnityEngine;

namespace Utility
{
	public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		protected static T instance;

		public static T Instance {
			get {
				if (instance == null) {
					instance = (T)FindObjectOfType (typeof(T));
					
					if (instance == null)
						Debug.LogError ("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
				}
				
				return instance;
			}
		}
	}
}
