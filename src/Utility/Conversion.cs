using System;

namespace Utility
{
    public static class Conversion
    {
        /// <summary>
        /// Two hex digits a byte, no separators.
        /// </summary>
        public static byte[] ParseHexStringToByteArray(string hex)
        {
            return Convert.FromHexString(hex);
        }

        public static string ParseByteArrayToHexString(byte[] data)
        {
            return Convert.ToHexString(data);
        }
    }
}
