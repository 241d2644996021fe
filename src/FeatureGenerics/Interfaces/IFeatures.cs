/*
 * Contract for anything identified by a feature id string.
 */
namespace FeatureGenerics.Interfaces
{
    public interface IFeatures
    {
        string FeatureId { get; }
    }
}
