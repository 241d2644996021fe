using System;
using System.Collections.Generic;
using System.Linq;
using Example;
using FeatureCodedLightInjector;
using FeatureGenerics.Interfaces;
using NetworkLayout;
using Stubs;
using Utility;
using Xunit;

public class DriverTests
{
    private const ushort Bank = (ushort)MemoryBank.CodedLightInjector;

    private readonly LedDriverStandIn driver = new LedDriverStandIn();

    private readonly List<string> errors = new List<string>();

    private readonly Host host;

    public DriverTests()
    {
        this.host = new Host(this.driver, this.errors.Add);
    }

    [Fact]
    public void PluginHandsTheHostItsParts()
    {
        FeatureCodedLightInjector.FeatureCodedLightInjector plugin = this.host.Plugin;

        Assert.Equal(FeatureSet.CodedLightInjector.FeatureId, plugin.FeatureId);
        Assert.IsType<CodedLightInjectorViewModel>(this.host.Model);
        Assert.IsAssignableFrom<IFileDataHandler>(this.host.Handler);
        Assert.Equal(new List<ushort> { Bank }, this.host.Script.UsedMemoryBanks());
        // An unknown script name gives null rather than an exception.
        Assert.Null(plugin.GetScript("another script", this.driver));
    }

    [Fact]
    public void ReadBringsEachItemFromTheBankIntoTempModel()
    {
        this.driver.UnlockMemoryBank(null, Bank);
        // Offsets follow the memory map: bytes 0 to 7 hold the coded light data, 14 and 15 the
        // symbol rate with the high byte first (0x0F, 0xA0 is 4000), 18 the data length; the CRC
        // byte at 19 stays zero, yet no error is expected.
        this.driver.WriteMemoryBank(null, Bank, 0, new byte[] { 0xA1, 0xB2, 0xC3, 0, 0, 0, 0, 0x07, 0x5A, 1, 30, 4, 1, 1, 0x0F, 0xA0, 12, 1, 5 });
        this.driver.LockMemoryBank(null, Bank);

        this.host.Handler.ReadEnabled();
        this.host.Handler.ReadConfiguration();

        CodedLightInjectorViewModelData read = (CodedLightInjectorViewModelData)this.host.Handler.TempModel;
        Assert.Empty(this.errors);
        Assert.True(read.FeatureEnabled);
        Assert.Equal("A1B2C30000000007", read.CodedLightData.Value);
        Assert.Equal(0x5A, read.CrcPreloadValue.Value);
        Assert.Equal(30, read.Imi.Value);
        Assert.Equal(4, read.Ipi.Value);
        Assert.True(read.UseRandomData.Value);
        Assert.Equal(4000, read.SymbolRate.Value);
        Assert.Equal(12, read.ModulationDepth.Value);
        Assert.Equal(1, read.AbsRel.Value);
        Assert.Equal(5, read.DataLength.Value);
    }

    [Fact]
    public void WriteStoresEachItemAndTheCrcAndReadsBackEqual()
    {
        this.host.Apply("Enabled=true");
        this.host.Apply("SymbolRate=2400");
        this.host.Apply("CodedLightData=0102030405060708");

        this.host.Handler.WriteEnabled();
        this.host.Handler.WriteConfiguration();

        byte[] bank = this.driver.GetMemoryBank(Bank);
        Assert.Empty(this.errors);
        // Only three values were applied and the rest keep their defaults; 2400 lands at 14 and 15
        // as 0x09, 0x60.
        Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 0xFF, 1, 10, 2, 0, 1, 0x09, 0x60, 5, 0, 3 }, bank.Take(19));
        Assert.Equal(Calculation.Calculate8BitPolynomialCrcWithInversedOutput(bank.Take(19).ToArray()), bank[19]);
        // The write must leave the bank locked again.
        Assert.Throws<InvalidOperationException>(() => this.driver.WriteMemoryBank(null, Bank, 0, new byte[] { 0 }));

        this.host.Handler.ReadEnabled();
        this.host.Handler.ReadConfiguration();
        Assert.True(this.host.Handler.TempModel.EqualsViewModelFromDevice(this.host.Model, true, true));
    }

    [Theory]
    [InlineData("SymbolRate", "4001", 14)]
    [InlineData("SymbolRate", "99", 14)]
    [InlineData("ModulationDepth", "21", 16)]
    [InlineData("ModulationDepth", "0", 16)]
    [InlineData("AbsRel", "2", 17)]
    [InlineData("DataLength", "9", 18)]
    [InlineData("DataLength", "0", 18)]
    public void RefusedValueIsReportedAndNotWrittenWhileTheOthersAre(string item, string value, int offset)
    {
        // Apply stores the value in the model as it is; the refusal comes from the script during
        // the write.
        this.host.Apply(item + "=" + value);

        this.host.Handler.WriteEnabled();
        this.host.Handler.WriteConfiguration();

        byte[] bank = this.driver.GetMemoryBank(Bank);
        Assert.Equal(new[] { String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, item, ProductHardware.CodedLightInjector.ProductName) }, this.errors);
        // The bank starts zeroed, so 0 at the item's offset means it was not written, while the
        // preload at 8 and a nonzero CRC show that the rest of the bank was.
        Assert.Equal(0, bank[offset]);
        Assert.Equal(0xFF, bank[8]);
        Assert.NotEqual(0, bank[19]);
    }
}
