/*
 * Each check tests its condition and, only when it fails, formats the values it was given into a
 * message for Break, which adds a fixed prefix before logging.
 */
using UnityEngine;

namespace Utility {
    /// <summary>
    /// Development checks: a failed check is reported with Debug.LogError and the caller goes on,
    /// so callers still return their fallback value after Break.
    /// </summary>
    public static class Assert {
        public static void Break(string message) {
            Debug.LogError(string.Format("Assert failed : {0}", message));
        }

        public static void IsTrue(bool condition) {
            if(!condition) {
                Break("condition is false");
            }
        }

        public static void IsEqualTo(double value, double expected) {
            // The comparison is exact, with no tolerance: 0.1 + 0.2 against 0.3 differs by one
            // rounding step and is reported.
            if(value != expected) {
                Break(string.Format("{0} is not equal to {1}", value, expected));
            }
        }

        public static void IsNotEqualTo(double value, double unexpected) {
            // NaN equals nothing, so a NaN value passes this check.
            if(value == unexpected) {
                Break(string.Format("{0} is equal to {1}", value, unexpected));
            }
        }

        public static void IsGreaterThan(double value, double limit) {
            // The negated form makes NaN fail: NaN > 0 is false, so it is reported.
            if(!(value > limit)) {
                Break(string.Format("{0} is not greater than {1}", value, limit));
            }
        }

        public static void IsLessThan(double value, double limit) {
            if(!(value < limit)) {
                Break(string.Format("{0} is not less than {1}", value, limit));
            }
        }
    }
}
