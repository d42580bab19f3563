/*
 * Gates Unity console logging behind one global level: plain logs need the Log level, and warnings
 * show at Warning or Log; module names can also be added to and removed from a set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Utility {
    public static class CDebug {
        static List<string> activatedModuleList = new List<string>();
        /// <summary>
        /// Starting at Warning, plain Log calls stay silent until DebugLevel is set to Log.
        /// </summary>
        static DebugLevelType debugLevel = DebugLevelType.Warning;

        public static DebugLevelType DebugLevel { get{return debugLevel;} set{debugLevel = value;} }

        public static void ActivateModule(string moduleName) {
            // Duplicates are skipped, so each name appears once and one Deactivate call removes
            // it.
            if(!activatedModuleList.Contains(moduleName)) {
                activatedModuleList.Add(moduleName);
            }
        }

        public static void DeactivateModule(string moduleName) {
            if(activatedModuleList.Contains(moduleName)) {
                activatedModuleList.Remove(moduleName);
            }
        }

        public static void Log(string message) {
            if(debugLevel==DebugLevelType.Log) {
                Debug.Log(message);
            }
        }

        public static void LogWarning(string message) {
            // Error is never tested here, so a level other than Warning or Log silences warnings;
            // errors always print regardless of level.
            if(debugLevel==DebugLevelType.Warning || debugLevel==DebugLevelType.Log) {
                Debug.LogWarning(message);
            }
        }

        public static void LogError(string message) {
            Debug.LogError(message);
        }
    }
}
