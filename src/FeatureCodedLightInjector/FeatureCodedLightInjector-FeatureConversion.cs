using System.Collections.Generic;
using System.Text;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Utility;

internal class CodedLightConversion : IFeatureConversion
{
    public bool ConversionPossible(FeatureData data, int targetVersion)
    {
        int version = data.FeatureVersion;
        if (version >= 0 && version <= 2)
            return targetVersion != 0;

        return false;
    }

    public void ConvertData(FeatureData data, int targetVersion, List<string> warnings)
    {
        if (data.FeatureVersion < targetVersion)
        {
            if (data.FeatureVersion == 0 && targetVersion > 0)
                ConvertVersion0To1(data);
        }
    }

    private static void ConvertVersion0To1(FeatureData data)
    {
        data.FeatureVersion = 1;

        // Version 1 has the injection data as string, but since it's difficult to just set the encoding,
        // we have to get the value from the featurefile, convert it to ASCII and save it again as string
        FeatureItemData codedLightData = data.ItemData[FeatureSet.CodedLightInjector.CodedLightData];

        var tmp = (string)codedLightData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CodedLightData];

        var bytes = Encoding.ASCII.GetBytes(tmp);

        // Resize the array to have 3 bytes (previous max length) and a terminating 0
        System.Array.Resize(ref bytes, 4);
        // Convert the byte[] representation of the hex string to a real hex string
        codedLightData.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CodedLightData] = Conversion.ParseByteArrayToHexString(bytes);
    }
}
