/*
 * Holds one feature's values for file storage: its id, an optional id extension, its version and a
 * dictionary of item data keyed by string.
 */
using System.Collections.Generic;

namespace FeatureGenerics.DataHandler
{
    public class FeatureData
    {
        #region Construction

        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            this.FeatureId = featureId;
            this.FeatureIdExtension = featureIdExtension;
            this.FeatureVersion = featureVersion;
            // ItemData starts empty, and its setter is private, so callers fill this dictionary
            // instead of replacing it.
            this.ItemData = new Dictionary<string, FeatureItemData>();
        }

        #endregion

        #region Members

        public string FeatureId { get; private set; }

        public int? FeatureIdExtension { get; private set; }

        /// <summary>
        /// Only the version has a public setter; the id and its extension stay fixed after
        /// construction.
        /// </summary>
        public int FeatureVersion { get; set; }

        public Dictionary<string, FeatureItemData> ItemData { get; private set; }

        #endregion
    }
}
