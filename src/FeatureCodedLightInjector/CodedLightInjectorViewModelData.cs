/*
 * Holds one feature's settings as a dictionary of typed parameters keyed by FeatureSet constants,
 * and exposes typed read-only accessors over that dictionary. The public constructor builds the
 * dictionary and then applies the defaults, ranges and enabled state. Clone goes through a private
 * copy constructor that builds a fresh dictionary and fills it from the source instance. Copy and
 * the device comparison accept only this same type. A separate static class supplies a fresh map
 * from data length codes to display text each time it is read.
 */
using FeatureGenerics.ViewModel;
using FeatureGenerics;
using System;
using System.Collections.Generic;
using Utility;
using NetworkLayout;

namespace FeatureCodedLightInjector
{
    /// <summary>
    /// Every parameter lives in the inherited Parameters dictionary; the properties below are typed
    /// views onto its entries, not separate storage.
    /// </summary>
    public class CodedLightInjectorViewModelData : FeatureViewModel
    {
        #region Members

        /// <summary>
        /// Kept outside the parameter dictionary, so it is set by hand: from a FeatureSet constant
        /// in UpdateParamsMinMax, and from the source instance in the copy constructor.
        /// </summary>
        public double ModulationDepthMultiplyFactor { get; set; }

        /// <summary>
        /// Each accessor casts the dictionary entry to a fixed Parameter type, and the cast throws
        /// InvalidCastException if the entry was created with another type, so these types must
        /// match InitializeParameterDictionary.
        /// </summary>
        public Parameter<bool> UseCrc { get { return (Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseCrc]; } }

        public Parameter<byte> CrcPreloadValue { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue]; } }

        public Parameter<byte> Imi { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi]; } }

        public Parameter<byte> Ipi { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi]; } }

        public Parameter<bool> UseRandomData { get { return (Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseRandomData]; } }

        /// <summary>
        /// The only ushort parameter, and its entry carries a Hertz unit.
        /// </summary>
        public Parameter<ushort> SymbolRate { get { return (Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate]; } }

        public Parameter<byte> ModulationDepth { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth]; } }

        public Parameter<byte> AbsRel { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel]; } }

        public Parameter<byte> DataLength { get { return (Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength]; } }

        /// <summary>
        /// The only string parameter, and UpdateParamsMinMax gives it a default value but no range.
        /// </summary>
        public Parameter<string> CodedLightData { get { return (Parameter<string>)Parameters[FeatureSet.CodedLightInjector.CodedLightData]; } }

        #endregion Members

        #region Construction

        /// <summary>
        /// When the caller omits featureVersion, 2 is passed to the base.
        /// </summary>
        public CodedLightInjectorViewModelData(string featureId, string readableName,
            int featureVersion = 2,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // Must run before UpdateParamsMinMax, which indexes the dictionary and would fail on
            // missing keys.
            InitializeParameterDictionary();
            UpdateParamsMinMax();
        }

        /// <summary>
        /// Used only by Clone, and it does not call UpdateParamsMinMax because every value comes
        /// from the source model.
        /// </summary>
        private CodedLightInjectorViewModelData(CodedLightInjectorViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            // Builds this instance's own dictionary before base.Copy runs, so the copy has entries
            // to fill.
            InitializeParameterDictionary();
            // Calls the base method directly, not the override below, so no type check runs and
            // InvokeViewModelChanged is not raised during construction.
            base.Copy(model);
            ModulationDepthMultiplyFactor = model.ModulationDepthMultiplyFactor;
        }

        #endregion Construction

        #region Clone and Copy

        /// <summary>
        /// Returns a new, separate instance typed as object, so callers must cast the result.
        /// </summary>
        public override object Clone()
        {
            return new CodedLightInjectorViewModelData(this);
        }

        /// <summary>
        /// The as cast yields null both for a null argument and for a different view model type,
        /// and either case returns false before any parameter is compared.
        /// </summary>
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            var viewModel = other as CodedLightInjectorViewModelData;
            if (viewModel == null)
                return false;

            // The actual comparison is delegated to EqualsWithParams, with the two flags passed
            // through unchanged.
            return EqualsWithParams(viewModel, compareEnable, compareConfiguration);
        }

        public override void Copy(FeatureViewModel model)
        {
            // A null model or one of another type both fall into the throw below, with a message
            // fetched through StringLookup.
            var viewModel = model as CodedLightInjectorViewModelData;
            if (viewModel == null)
                throw new ArgumentException(StringLookup.fl(9867));

            // Unlike the copy constructor, this does not set ModulationDepthMultiplyFactor.
            base.Copy(model);

            // Raised only after base.Copy has finished, so listeners see the copied values.
            InvokeViewModelChanged(false);
        }

        #endregion Clone and Copy

        #region InitializeParameterDictionary

        /// <summary>
        /// Sealed, so no subclass can replace the method the constructors call; it reassigns
        /// Parameters wholesale each time it runs.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            // Each key is used both as the dictionary key and as the parameter's own identifier,
            // with its label taken from Strings; only SymbolRate and ModulationDepth set a Unit.
            var viewModelParameters = new Dictionary<string, Parameter>
            {
                {
                    FeatureSet.CodedLightInjector.UseCrc,
                    new Parameter<bool>(FeatureSet.CodedLightInjector.UseCrc,
                        Strings.UseCrcLabel)
                },
                {
                    FeatureSet.CodedLightInjector.CrcPreloadValue,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.CrcPreloadValue,
                        Strings.CrcPreloadValueLabel)
                },
                {
                    FeatureSet.CodedLightInjector.Imi,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.Imi, Strings.ImiLabel)
                },
                {
                    FeatureSet.CodedLightInjector.Ipi,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.Ipi, Strings.IpiLabel)
                },
                {
                    FeatureSet.CodedLightInjector.UseRandomData,
                    new Parameter<bool>(FeatureSet.CodedLightInjector.UseRandomData,
                        Strings.UseRandomDataLabel)
                },
                {
                    FeatureSet.CodedLightInjector.SymbolRate,
                    new Parameter<ushort>(FeatureSet.CodedLightInjector.SymbolRate,
                        Strings.SymbolRateLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Hertz
                    }
                },
                {
                    FeatureSet.CodedLightInjector.ModulationDepth,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.ModulationDepth,
                        Strings.ModulationDepthLabel)
                    {
                        Unit = FeatureGenericStrings.ViewModel_Percentage
                    }
                },
                {
                    FeatureSet.CodedLightInjector.AbsRel,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.AbsRel,
                        Strings.AbsRelLabel)
                },
                {
                    FeatureSet.CodedLightInjector.DataLength,
                    new Parameter<byte>(FeatureSet.CodedLightInjector.DataLength,
                        Strings.DataLengthLabel)
                },
                {
                    FeatureSet.CodedLightInjector.CodedLightData,
                    new Parameter<string>(FeatureSet.CodedLightInjector.CodedLightData,
                        Strings.CodedLightDataLabel)
                },
            };

            // Replaces any earlier dictionary, so parameter objects held from before are no longer
            // reachable through Parameters.
            Parameters = viewModelParameters;
        }
        #endregion InitializeParameterDictionary

        #region UpdateParamsMinMax

        /// <summary>
        /// Called only from the public constructor. For each numeric parameter it sets Value, then
        /// Max and Min, from FeatureSet constants. The bool parameters and CodedLightData get only
        /// a Value, and FeatureEnabled takes its default first.
        /// </summary>
        private void UpdateParamsMinMax()
        {
            FeatureEnabled = FeatureSet.CodedLightInjector.DefaultEnabled;

            ((Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseCrc])
                .Value = FeatureSet.CodedLightInjector.UseCrcDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue])
                .Value = FeatureSet.CodedLightInjector.CrcPreloadValueDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue])
                .Max = FeatureSet.CodedLightInjector.CrcPreloadValueMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.CrcPreloadValue])
                .Min = FeatureSet.CodedLightInjector.CrcPreloadValueMin;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi])
                .Value = FeatureSet.CodedLightInjector.ImiDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi])
                .Max = FeatureSet.CodedLightInjector.ImiMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Imi])
                .Min = FeatureSet.CodedLightInjector.ImiMin;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi])
                .Value = FeatureSet.CodedLightInjector.IpiDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi])
                .Max = FeatureSet.CodedLightInjector.IpiMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.Ipi])
                .Min = FeatureSet.CodedLightInjector.IpiMin;

            ((Parameter<bool>)Parameters[FeatureSet.CodedLightInjector.UseRandomData])
                .Value = FeatureSet.CodedLightInjector.UseRandomDataDefault;

            ((Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate])
                .Value = FeatureSet.CodedLightInjector.SymbolRateDefault;

            ((Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate])
                .Max = FeatureSet.CodedLightInjector.SymbolRateMax;

            ((Parameter<ushort>)Parameters[FeatureSet.CodedLightInjector.SymbolRate])
                .Min = FeatureSet.CodedLightInjector.SymbolRateMin;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth])
                .Value = FeatureSet.CodedLightInjector.ModulationDepthDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth])
                .Max = FeatureSet.CodedLightInjector.ModulationDepthMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.ModulationDepth])
                .Min = FeatureSet.CodedLightInjector.ModulationDepthMin;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel])
                .Value = FeatureSet.CodedLightInjector.AbsRelDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel])
                .Max = FeatureSet.CodedLightInjector.AbsRelMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.AbsRel])
                .Min = FeatureSet.CodedLightInjector.AbsRelMin;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength])
                .Value = FeatureSet.CodedLightInjector.DataLengthDefault;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength])
                .Max = FeatureSet.CodedLightInjector.DataLengthMax;

            ((Parameter<byte>)Parameters[FeatureSet.CodedLightInjector.DataLength])
                .Min = FeatureSet.CodedLightInjector.DataLengthMin;

            ((Parameter<string>)Parameters[FeatureSet.CodedLightInjector.CodedLightData])
                .Value = FeatureSet.CodedLightInjector.CodedLightDataDefault;

            // Like the parameters, this starts from a FeatureSet constant and is not held in the
            // dictionary.
            ModulationDepthMultiplyFactor = FeatureSet.CodedLightInjector.ModulationDepthMultiplyFactor;
        }
        #endregion
    }

    /// <summary>
    /// Supplies choice lists for the view model parameters, separate from any instance state.
    /// </summary>
    public static class CodedLightInjectorViewModelDefaults
    {
        /// <summary>
        /// Maps each allowed DataLength code to its display text, with the text resolved through
        /// StringLookup.
        /// </summary>
        public static Dictionary<byte, string> DataLength
        {
            get
            {
                // A new dictionary is built on each read, so callers may modify it without
                // affecting one another. If two of the FeatureSet code constants were equal, the
                // collection initializer's Add would throw ArgumentException here.
                return new Dictionary<byte, string>
                {
                    {FeatureSet.CodedLightInjector.DataLengthOne, StringLookup.fl(10056)},
                    {FeatureSet.CodedLightInjector.DataLengthThree, StringLookup.fl(10062)},
                    {FeatureSet.CodedLightInjector.DataLengthFive, StringLookup.fl(10060)},
                    {FeatureSet.CodedLightInjector.DataLengthSix, StringLookup.fl(10050)},
                    {FeatureSet.CodedLightInjector.DataLengthExtended, StringLookup.fl(10048)}
                };
            }
        }
    }
}
