/*
 * Computes an 8-bit CRC over a byte array.
 */
namespace Utility
{
    public static class Calculation
    {
        private const byte Polynomial = 0x1D;

        private const byte StartValue = 0xFF;

        /// <summary>
        /// CRC-8 with polynomial 0x1D and start value 0xFF, its output inverted.
        /// </summary>
        public static byte Calculate8BitPolynomialCrcWithInversedOutput(byte[] data)
        {
            byte crc = StartValue;
            foreach (byte value in data)
            {
                // Each byte is XORed into the register before its eight shifts.
                crc ^= value;
                for (int bit = 0; bit < 8; bit++)
                {
                    // Each step shifts the register left, and when the top bit was set, the
                    // polynomial is XORed in.
                    crc = (byte)((crc & 0x80) != 0 ? (crc << 1) ^ Polynomial : crc << 1);
                }
            }

            // An empty array skips the loop, so the result is 0xFF ^ 0xFF = 0x00.
            return (byte)(crc ^ 0xFF);
        }
    }
}
