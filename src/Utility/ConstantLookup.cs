using System;

namespace Utility
{
    /// <summary>
    /// The limits that the scripts check, by id; the same values as FeatureSet's ranges.
    /// </summary>
    public static class ConstantLookup
    {
        /// <summary>
        /// Ids without a case, such as 2 or 4 to 10, throw ArgumentOutOfRangeException. Ids 11 and
        /// 14 are the modulation depth bounds and 12 and 13 the symbol rate bounds, so minimum and
        /// maximum are not paired by order.
        /// </summary>
        public static int fo(int id)
        {
            switch (id)
            {
                case 0:
                    return FeatureSet.CodedLightInjector.DataLengthMin;
                case 1:
                    // SetAbsRel refuses a value at or above this bound
                    return FeatureSet.CodedLightInjector.AbsRelMax + 1;
                case 3:
                    return FeatureSet.CodedLightInjector.DataLengthMax;
                case 11:
                    return FeatureSet.CodedLightInjector.ModulationDepthMin;
                case 12:
                    return FeatureSet.CodedLightInjector.SymbolRateMin;
                case 13:
                    return FeatureSet.CodedLightInjector.SymbolRateMax;
                case 14:
                    return FeatureSet.CodedLightInjector.ModulationDepthMax;
                default:
                    throw new ArgumentOutOfRangeException("id");
            }
        }
    }
}
