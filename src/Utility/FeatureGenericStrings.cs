namespace Utility
{
    /// <summary>
    /// The texts that all features share.
    /// </summary>
    public static class FeatureGenericStrings
    {
        public const string ViewModel_Hertz = "Hz";

        public const string ViewModel_Percentage = "%";

        /// <summary>{0}: feature id, {1}: version.</summary>
        public const string DataHandler_Error_WhileLoadingFeatureValues = "Error while loading feature values of {0}: version {1} can not be loaded.";

        /// <summary>{0}: feature id.</summary>
        public const string DataHandler_Error_LoadedDataIsNotValid = "The loaded data of {0} is not valid.";

        /// <summary>{0}: item, {1}: product name.</summary>
        public const string Script_FeatureValueNotWithinRange = "The value of {0} is not within the range of {1}.";
    }
}
