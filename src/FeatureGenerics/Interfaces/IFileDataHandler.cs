/*
 * Contract for saving a feature's values as FeatureData and loading them back into a view model,
 * with flags that choose the enable flag and the configuration.
 */
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;

namespace FeatureGenerics.Interfaces
{
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureData GetFeatureData(bool allowSaving);

        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
    }
}
