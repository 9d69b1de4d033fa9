// Replacement for CodeMonkey.Utils, outside code that the high-score table uses and this repository does not hold:
// only the member it calls.
using System.Globalization;
using UnityEngine;

namespace CodeMonkey.Utils
{
    public static class UtilsClass
    {
        /// <summary>
        /// The colour of a hex string "RRGGBB".
        /// </summary>
        public static Color GetColorFromString(string color)
        {
            float Channel(int start) => int.Parse(color.Substring(start, 2), NumberStyles.HexNumber) / 255f;
            return new Color(Channel(0), Channel(2), Channel(4));
        }
    }
}
