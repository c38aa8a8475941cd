#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Sensor.Core {
    /// <summary>
    /// Implements key comparison between different property sets.
    /// We need to assure that only identical element types are
    /// geometrically measured against each other, not String names
    /// (there might be different languages on the respective systems),
    /// but numeric type codes.
    /// </summary>
    public static class KeyCollectionComparison {

        /// <summary>
        /// Tests to see if two key lists are equal.
        /// </summary>
        /// <param name="referenceKeys">The reference key list.</param>
        /// <param name="checkingKeys">The tested key list.</param>
        /// <returns>True, if identical, false, otherwise.</returns>
        public static bool MatchKeys(List<Int16> referenceKeys, List<Int16> checkingKeys) {
            // first, check if the lists have the same number of elements
            if (referenceKeys.Count != checkingKeys.Count)
                return false;
            // then sort both lists
            referenceKeys.Sort();
            // Both lists are sorted in place, so callers see their lists reordered after the call.
            checkingKeys.Sort();
            // and compare the lists element for element.
            for (int index = 0; index < referenceKeys.Count; index++)
            {
                // After sorting, equal lists match position by position; duplicates must occur
                // equally often in both lists.
                if (referenceKeys[index] != checkingKeys[index])
                {
                    // Logs the first differing pair only before giving up.
                    PropertyTrace.Source.TraceEvent(TraceEventType.Error, 12,
                                         "Property key mismatch: index: {0} Keys: {1}, {2}",
                                         index, referenceKeys[index], checkingKeys[index]);
                    return false;
                }
            }
            return true;
        }
    }
}
