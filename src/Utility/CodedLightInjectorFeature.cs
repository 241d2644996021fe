/*
 * Describes the coded light injector feature: its id, the item names used as keys, and each item's
 * default, minimum and maximum. FeatureSet exposes one shared instance, so all callers read the
 * same values. Only FeatureId is a property, because IFeatures requires it; every other member is
 * a readonly field, so the values cannot change after construction.
 */
using FeatureGenerics.Interfaces;

namespace Utility
{
    public sealed class CodedLightInjectorFeature : IFeatures
    {
        #region Identity

        public string FeatureId { get { return "CodedLightInjector"; } }

        public readonly string ShortName = "Coded Light Injector";

        #endregion

        #region Item Names

        /// <summary>
        /// Each item name equals the field's own name, so a field and its string key cannot get out
        /// of step.
        /// </summary>
        public readonly string UseCrc = "UseCrc";

        public readonly string CrcPreloadValue = "CrcPreloadValue";

        public readonly string Imi = "Imi";

        public readonly string Ipi = "Ipi";

        public readonly string UseRandomData = "UseRandomData";

        public readonly string Enabled = "Enabled";

        public readonly string SymbolRate = "SymbolRate";

        public readonly string ModulationDepth = "ModulationDepth";

        public readonly string AbsRel = "AbsRel";

        public readonly string DataLength = "DataLength";

        public readonly string CodedLightData = "CodedLightData";

        public readonly string Crc = "Crc";

        #endregion

        #region Defaults and Ranges

        public readonly bool DefaultEnabled = false;

        public readonly bool UseCrcDefault = true;

        public readonly bool UseRandomDataDefault = false;

        /// <summary>
        /// ParseHexStringToByteArray turns these sixteen hex digits into 8 bytes, the same count as
        /// DataLengthExtended.
        /// </summary>
        public readonly string CodedLightDataDefault = "0000000000000000";

        public readonly byte CrcPreloadValueDefault = 0xFF;
        /// <summary>
        /// With Min 0x00 and Max 0xFF the range spans the whole byte, so no preload value is out of
        /// range.
        /// </summary>
        public readonly byte CrcPreloadValueMin = 0x00;
        public readonly byte CrcPreloadValueMax = 0xFF;

        public readonly byte ImiDefault = 10;
        /// <summary>
        /// Only zero is excluded; every byte value from 1 upward is allowed.
        /// </summary>
        public readonly byte ImiMin = 1;
        public readonly byte ImiMax = 255;

        public readonly byte IpiDefault = 2;
        public readonly byte IpiMin = 1;
        public readonly byte IpiMax = 255;

        /// <summary>Symbol rate in Hz.</summary>
        public readonly ushort SymbolRateDefault = 1200;
        /// <summary>
        /// The type is ushort because the maximum of 4000 exceeds a byte, and the memory map gives
        /// this item two bytes.
        /// </summary>
        public readonly ushort SymbolRateMin = 100;
        public readonly ushort SymbolRateMax = 4000;

        /// <summary>Modulation depth in %.</summary>
        public readonly byte ModulationDepthDefault = 5;
        public readonly byte ModulationDepthMin = 1;
        public readonly byte ModulationDepthMax = 20;

        public readonly double ModulationDepthMultiplyFactor = 0.1;

        /// <summary>0: absolute, 1: relative modulation depth.</summary>
        public readonly byte AbsRelDefault = 0;
        public readonly byte AbsRelMin = 0;
        public readonly byte AbsRelMax = 1;

        /// <summary>Data lengths in bytes.</summary>
        public readonly byte DataLengthOne = 1;
        public readonly byte DataLengthThree = 3;
        public readonly byte DataLengthFive = 5;
        public readonly byte DataLengthSix = 6;
        /// <summary>
        /// The extended length is 8 bytes, the full room of CodedLightData in the memory map.
        /// </summary>
        public readonly byte DataLengthExtended = 8;

        /// <summary>
        /// The default of 3 bytes is one of the listed lengths and lies between Min 1 and Max 8.
        /// </summary>
        public readonly byte DataLengthDefault = 3;
        public readonly byte DataLengthMin = 1;
        public readonly byte DataLengthMax = 8;

        #endregion
    }
}
