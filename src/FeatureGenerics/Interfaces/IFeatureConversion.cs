/*
 * Contract for checking whether saved FeatureData can be converted to a target version and for
 * converting it, with warnings added to the given list.
 */
using System.Collections.Generic;
using FeatureGenerics.DataHandler;

namespace FeatureGenerics.Interfaces
{
    public interface IFeatureConversion
    {
        bool ConversionPossible(FeatureData data, int targetVersion);

        void ConvertData(FeatureData data, int targetVersion, List<string> warnings);
    }
}
