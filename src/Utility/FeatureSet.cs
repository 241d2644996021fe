namespace Utility
{
    /// <summary>
    /// The features that the configurator knows, each with its item names, defaults and ranges.
    /// </summary>
    public static class FeatureSet
    {
        public static readonly CodedLightInjectorFeature CodedLightInjector = new CodedLightInjectorFeature();
    }
}
