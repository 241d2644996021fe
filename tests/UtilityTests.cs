/*
 * Checks the CRC against its check value for the ASCII string 123456789, and both hex conversions.
 */
using System.Text;
using Utility;
using Xunit;

public class UtilityTests
{
    [Fact]
    public void CrcGivesTheCheckValue()
    {
        Assert.Equal(0x4B, Calculation.Calculate8BitPolynomialCrcWithInversedOutput(Encoding.ASCII.GetBytes("123456789")));
    }

    [Fact]
    public void HexConversionTakesTwoDigitsAByte()
    {
        Assert.Equal("00A1FF", Conversion.ParseByteArrayToHexString(new byte[] { 0x00, 0xA1, 0xFF }));
        // Parsing accepts lower-case digits, while output is upper case.
        Assert.Equal(new byte[] { 0x00, 0xA1, 0xFF }, Conversion.ParseHexStringToByteArray("00a1FF"));
    }
}
