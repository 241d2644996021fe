/*
 * Saves the coded light injector model through the handler's IFileDataHandler side and loads it
 * back, covering version 2, conversion of version 0 data and refusal of bad models and data. Each
 * test starts from a model with three values applied, so it differs from the defaults.
 */
using System.Collections.Generic;
using Example;
using FeatureCodedLightInjector;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using Stubs;
using Utility;
using Xunit;

public class FeatureDataTests
{
    private readonly List<string> errors = new List<string>();

    private readonly Host host;

    private readonly IFileDataHandler fileDataHandler;

    public FeatureDataTests()
    {
        this.host = new Host(new LedDriverStandIn(), this.errors.Add);
        this.fileDataHandler = (IFileDataHandler)this.host.Handler;
        this.host.Apply("Enabled=true");
        this.host.Apply("SymbolRate=2400");
        this.host.Apply("CodedLightData=0102030405060708");
    }

    [Fact]
    public void SavedDataLoadsBackAtVersion2()
    {
        // Each item's values sit in a DataTable row under a column named after the item; the
        // symbol rate is stored as a ushort.
        FeatureData data = this.fileDataHandler.GetFeatureData(true);

        Assert.True(this.fileDataHandler.IsDataValidForSaving());
        Assert.Equal(2, data.FeatureVersion);
        Assert.Equal(11, data.ItemData.Count);
        Assert.Equal((ushort)2400, data.ItemData["SymbolRate"].FeatureData.Rows[0]["SymbolRate"]);

        CodedLightInjectorViewModelData loaded = (CodedLightInjectorViewModelData)this.fileDataHandler.SetFeatureData(data, true, true);
        Assert.Empty(this.errors);
        Assert.True(loaded.EqualsViewModelFromDevice(this.host.Model, true, true));
        Assert.True(loaded.IsValid);
    }

    [Fact]
    public void Version0CodedLightTextBecomesTheHexOfItsAsciiBytes()
    {
        FeatureData data = this.fileDataHandler.GetFeatureData(true);
        data.FeatureVersion = 0;
        // In version 0 the coded light data is text rather than hex.
        data.ItemData["CodedLightData"].FeatureData.Rows[0]["CodedLightData"] = "AB";

        CodedLightInjectorViewModelData loaded = (CodedLightInjectorViewModelData)this.fileDataHandler.SetFeatureData(data, true, true);

        // 'A' and 'B' are 0x41 and 0x42 in ASCII, and zeros fill the rest, giving four bytes here.
        Assert.Equal("41420000", loaded.CodedLightData.Value);
        Assert.Equal(2400, loaded.SymbolRate.Value);
    }

    [Fact]
    public void ModelOutOfRangeSavesNothingAndBadDataLoadsNothing()
    {
        // One past the maximum makes the model invalid, so saving yields no items and reports one
        // error.
        this.host.Apply("SymbolRate=" + (FeatureSet.CodedLightInjector.SymbolRateMax + 1));
        Assert.False(this.fileDataHandler.IsDataValidForSaving());
        Assert.Empty(this.fileDataHandler.GetFeatureData(true).ItemData);
        Assert.Equal(new[] { "A value of the coded light injector configuration is out of range." }, this.errors);
        // Restore a valid value and empty the error list so the load checks below start fresh.
        this.host.Apply("SymbolRate=2400");
        this.errors.Clear();

        FeatureData missingItem = this.fileDataHandler.GetFeatureData(true);
        missingItem.ItemData.Remove("Imi");
        // Removing a single item is enough for the load to be refused with null.
        Assert.Null(this.fileDataHandler.SetFeatureData(missingItem, true, true));

        FeatureData unknownVersion = this.fileDataHandler.GetFeatureData(true);
        unknownVersion.FeatureVersion = 3;
        Assert.Null(this.fileDataHandler.SetFeatureData(unknownVersion, true, true));

        // One error for each refused load, in call order, naming the feature and, for the version
        // error, the unknown version.
        Assert.Equal(new[]
        {
            string.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, "CodedLightInjector"),
            string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, "CodedLightInjector", 3),
        }, this.errors);
    }
}
