/*
 * Checks the coded light injector view model that the plug-in builds at version 2: its parameters
 * with their labels, units, defaults and ranges, validation, change notification, cloning and
 * copying. OtherFeatureViewModel is a minimal model of another feature, with no parameters, which
 * Copy must refuse.
 */
using System;
using System.Collections.Generic;
using FeatureCodedLightInjector;
using FeatureGenerics.ViewModel;
using Utility;
using Xunit;

public class ViewModelTests
{
    private static CodedLightInjectorViewModel NewModel()
    {
        return (CodedLightInjectorViewModel)new FeatureCodedLightInjector.FeatureCodedLightInjector().GetViewModel(2);
    }

    private sealed class OtherFeatureViewModel : FeatureViewModel
    {
        public OtherFeatureViewModel() : base("Other", "Other", 1, null)
        {
            this.InitializeParameterDictionary();
        }

        public override void InitializeParameterDictionary()
        {
            this.Parameters = new Dictionary<string, Parameter>();
        }

        public override object Clone()
        {
            return new OtherFeatureViewModel();
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return false;
        }
    }

    [Fact]
    public void ModelHoldsTheParametersWithLabelsDefaultsUnitsAndRanges()
    {
        CodedLightInjectorViewModel model = NewModel();

        // FeatureEnabled stands apart from the ten parameters, as Host.Apply also treats it.
        Assert.Equal(10, model.Parameters.Count);
        Assert.Equal("Symbol Rate", model.SymbolRate.Label);
        Assert.Equal("Use random data", model.UseRandomData.Label);
        Assert.Equal("Hz", model.SymbolRate.Unit);
        Assert.Equal("%", model.ModulationDepth.Unit);
        Assert.Equal(FeatureSet.CodedLightInjector.SymbolRateDefault, model.SymbolRate.Value);
        Assert.Equal(FeatureSet.CodedLightInjector.SymbolRateMax, model.SymbolRate.Max);
        Assert.Equal(FeatureSet.CodedLightInjector.CodedLightDataDefault, model.CodedLightData.Value);
        Assert.Equal(FeatureSet.CodedLightInjector.DefaultEnabled, model.FeatureEnabled);
        Assert.True(model.IsValid);

        // One over the maximum makes the model invalid, and IsValid and Validate agree; the
        // minimum itself counts as valid again.
        model.ModulationDepth.Value = (byte)(FeatureSet.CodedLightInjector.ModulationDepthMax + 1);
        Assert.False(model.IsValid);
        Assert.False(model.Validate());
        model.ModulationDepth.Value = FeatureSet.CodedLightInjector.ModulationDepthMin;
        Assert.True(model.IsValid);
    }

    [Fact]
    public void ParameterChangeNotifiesTheModelsListeners()
    {
        CodedLightInjectorViewModel model = NewModel();
        List<bool> changes = new List<bool>();
        model.ViewModelChanged += changes.Add;

        // The second assignment repeats the value, so only one change is reported, flagged as an
        // edit.
        model.Imi.Value = 42;
        model.Imi.Value = 42;

        Assert.Equal(new List<bool> { true }, changes);
    }

    [Fact]
    public void CloneAndCopyCarryTheValuesAndCopyRefusesAnotherFeaturesModel()
    {
        CodedLightInjectorViewModel model = NewModel();
        model.FeatureEnabled = true;
        model.SymbolRate.Value = 2000;

        // Clone returns the Data subclass, which also carries the modulation depth multiply
        // factor.
        CodedLightInjectorViewModelData clone = (CodedLightInjectorViewModelData)model.Clone();
        Assert.Equal(2000, clone.SymbolRate.Value);
        Assert.Equal(FeatureSet.CodedLightInjector.ModulationDepthMultiplyFactor, clone.ModulationDepthMultiplyFactor);
        Assert.True(clone.EqualsViewModelFromDevice(model, true, true));

        CodedLightInjectorViewModel copy = NewModel();
        // A fresh model differs from the edited one in both the enable flag and the configuration,
        // so each check alone fails.
        Assert.False(copy.EqualsViewModelFromDevice(model, true, false));
        Assert.False(copy.EqualsViewModelFromDevice(model, false, true));
        // Copy takes values and ranges together, so the edited values match and Min stays the
        // feature's minimum.
        copy.Copy(clone);
        Assert.True(copy.EqualsViewModelFromDevice(model, true, true));
        Assert.Equal(FeatureSet.CodedLightInjector.SymbolRateMin, copy.SymbolRate.Min);

        // A model of another feature is refused with ArgumentException.
        Assert.Throws<ArgumentException>(() => copy.Copy(new OtherFeatureViewModel()));
    }

    [Fact]
    public void DataLengthChoicesHaveTheirLabels()
    {
        Dictionary<byte, string> choices = CodedLightInjectorViewModelDefaults.DataLength;

        // The keys are byte counts except the extended length, which is labelled Extended.
        Assert.Equal(new byte[] { 1, 3, 5, 6, FeatureSet.CodedLightInjector.DataLengthExtended }, choices.Keys);
        Assert.Equal(new[] { "1 byte", "3 bytes", "5 bytes", "6 bytes", "Extended" }, choices.Values);
    }
}
