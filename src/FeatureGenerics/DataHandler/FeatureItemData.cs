/*
 * Pairs an item name with the DataTable holding its saved values.
 */
using System.Data;

namespace FeatureGenerics.DataHandler
{
    public class FeatureItemData
    {
        public string ItemName { get; set; }

        public DataTable FeatureData { get; set; }
    }
}
