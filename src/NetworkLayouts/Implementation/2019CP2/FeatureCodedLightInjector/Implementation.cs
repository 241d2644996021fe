/*
 * Maps the coded light injector feature onto one device memory bank, with one field per
 * CodedLightInjector enum offset. Each Write method unlocks the bank, writes its field and locks
 * the bank again. Each Send method starts a read whose callback parses the reply and adds a row to
 * the matching FeatureData table. Every write also records its bytes in a dictionary keyed by
 * offset. RefreshCrcValue joins those bytes in offset order, computes an 8-bit CRC and writes it
 * to the Crc field, while OnReset empties the dictionary.
 */
using System;
using Utility;
using CommLayer;
using System.Linq;
using CommLayerInterface;
using System.Collections.Generic;
using NetworkLayout;
using DeviceLayerInterface;
using static Utility.FeatureSet;

/// <summary>
/// Turns the base script's abstract read and write hooks into memory bank traffic for the coded
/// light injector bank. It also keeps a local copy of the written field values so the CRC can be
/// computed without reading them back.
/// </summary>
internal class CodedLightInjectorSettings : CodedLightInjectorScript
{
    /// <summary>
    /// Maps a field offset to the exact bytes last sent for that field, which is the CRC input.
    /// Dictionary.Add throws on a duplicate key, so each field can be written only once between
    /// resets.
    /// </summary>
    private Dictionary<byte, List<byte>> _calculateCrc;
    public CodedLightInjectorSettings(ICommunicationManager commManager) : base(commManager)
    {
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// Only the coded light injector bank is reported, because every read and write below targets
    /// that bank.
    /// </summary>
    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort>()
        {
                (ushort) MemoryBank.CodedLightInjector,
        };
    }

    protected override void WriteEnabled(bool enabled, NetworkNode node)
    {
        // The device stores booleans as 1 for true and 0 for false.
        byte data = (byte)(enabled ? 1 : 0);

        // The value is recorded before any device traffic, so a repeated write throws here and
        // never reaches the node.
        _calculateCrc.Add((byte)CodedLightInjector.Enabled, new List<byte>() {data});

        // Each write is wrapped in unlock and lock, leaving the bank locked after every
        // single-field update.
        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Enabled, new byte[] {data}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendEnabled(NetworkNode node)
    {
        // The reply is handled asynchronously by Callback_ReadEnabled rather than returned from
        // this call.
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Enabled, 1, Callback_ReadEnabled, node);
    }

    #region callback SendEnabled

    /// <summary>
    /// Callback for SendEnabled
    /// </summary>
    private void Callback_ReadEnabled(CommunicationMessage message)
    {
        // Any nonzero byte reads back as true, not only 1.
        FeatureData[FeatureSet.CodedLightInjector.Enabled].Rows.Add(message.Data[0] > 0);
    }
    #endregion
    protected override void WriteUseRandomData(bool enabled, NetworkNode node)
    {
        byte data = (byte)(enabled ? 1 : 0);

        // Like the other boolean fields, the recorded byte is the 0 or 1 actually written, so the
        // CRC matches device memory.
        _calculateCrc.Add((byte)CodedLightInjector.UseRandomData, new List<byte>() {data});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.UseRandomData, new byte[] {data}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendUseRandomData(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.UseRandomData, 1, Callback_ReadUseRandomData, node);
    }

    #region callback SendUseRandomData

    /// <summary>
    /// Callback for SendUseRandomData
    /// </summary>
    private void Callback_ReadUseRandomData(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Rows.Add(message.Data[0] > 0);
    }
    #endregion

    protected override void SendSymbolRate(NetworkNode node)
    {
        // Symbol rate is the only two-byte scalar read here, and its length matches the two bytes
        // that WriteSymbolRate stores.
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.SymbolRate, 2, Callback_ReadSymbolRate, node);
    }

    #region callback SendSymbolRate

    /// <summary>
    /// Callback for SendSymbolRate
    /// </summary>
    private void Callback_ReadSymbolRate(CommunicationMessage message)
    {
        // Data[0] is taken as the high byte, so the stored layout is big-endian.
        ushort highbit = message.Data[0];
        // For example, Data = {0x01, 0x2C} gives 0x2C | (0x01 << 8) = 0x012C = 300.
        ushort symbolRate = (ushort)(message.Data[1] | (highbit << 8));

        FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Rows.Add(symbolRate);
    }
    #endregion
    protected override void WriteModulationDepth(byte modulationDepth, NetworkNode node)
    {
        // Modulation depth is written and recorded as a raw byte with no range check.
        _calculateCrc.Add((byte)CodedLightInjector.ModulationDepth, new List<byte>() {modulationDepth});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.ModulationDepth, new byte[] {modulationDepth}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendModulationDepth(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.ModulationDepth, 1, Callback_ReadModulationDepth, node);
    }

    #region callback SendModulationDepth

    /// <summary>
    /// Callback for SendModulationDepth
    /// </summary>
    private void Callback_ReadModulationDepth(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Rows.Add(message.Data[0]);
    }
    #endregion
    protected override void WriteCodedLightData(byte[] data, NetworkNode node)
    {
        // ToList copies the array, so later changes to the caller's array do not alter the CRC
        // input.
        _calculateCrc.Add((byte)CodedLightInjector.CodedLightData, data.ToList());

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        // The whole array is written at the CodedLightData offset, so its length sets how many
        // bank bytes are covered.
        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.CodedLightData, data, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendCodedLightData(NetworkNode node)
    {
        // The read length is the numeric value of the CrcPreloadValue enum member, used as a byte
        // count starting at the CodedLightData offset.
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.CodedLightData, (byte) CodedLightInjector.CrcPreloadValue, Callback_ReadCodedLightData, node);
    }

    #region callback SendCodedLightData

    /// <summary>
    /// Callback for SendCodedLightData
    /// </summary>
    private void Callback_ReadCodedLightData(CommunicationMessage message)
    {
        // The raw payload is stored as a hex string instead of being decoded into fields.
        FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Rows.Add(Conversion.ParseByteArrayToHexString(message.Data));
    }
    #endregion

    protected override void WriteDataLength(byte dataLength, NetworkNode node)
    {
        // DataLength is stored on its own and is not checked against the size of any
        // CodedLightData write.
        _calculateCrc.Add((byte)CodedLightInjector.DataLength, new List<byte>() {dataLength});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.DataLength, new byte[] {dataLength}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendDataLength(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.DataLength, 1, Callback_ReadDataLength, node);
    }

    #region callback SendDataLength

    /// <summary>
    /// Callback for SendDataLength
    /// </summary>
    private void Callback_ReadDataLength(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.DataLength].Rows.Add(message.Data[0]);
    }
    #endregion

    protected override void WriteAbsRel(byte absRel, NetworkNode node)
    {
        // AbsRel is passed through as a raw byte, and its meaning is left to the device.
        _calculateCrc.Add((byte)CodedLightInjector.AbsRel, new List<byte>() {absRel});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.AbsRel, new byte[] {absRel}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendAbsRel(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.AbsRel, 1, Callback_ReadAbsRel, node);
    }

    #region callback SendAbsRel

    /// <summary>
    /// Callback for SendAbsRel
    /// </summary>
    private void Callback_ReadAbsRel(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.AbsRel].Rows.Add(message.Data[0]);
    }
    #endregion

    protected override void SendCrc(NetworkNode node)
    {
        // The Crc field is read as a single byte, matching the one byte that RefreshCrcValue
        // writes.
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Crc, 1, Callback_ReadCrc, node);
    }

    #region callback SendCrc

    /// <summary>
    /// Callback for SendCrc
    /// </summary>
    private void Callback_ReadCrc(CommunicationMessage message)
    {
        // The CRC is shown exactly as stored on the device and is not compared with the locally
        // recorded values.
        FeatureData[FeatureSet.CodedLightInjector.Crc].Rows.Add(message.Data[0]);
    }
    #endregion

    protected override void WriteCrcPreloadValue(byte crcPreloadValue, NetworkNode node)
    {
        // The preload value is recorded like any other field and is included in the CRC buffer at
        // its own offset.
        _calculateCrc.Add((byte)CodedLightInjector.CrcPreloadValue, new List<byte>() {crcPreloadValue});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.CrcPreloadValue, new byte[] {crcPreloadValue}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendCrcPreloadValue(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.CrcPreloadValue, 1, Callback_ReadCrcPreloadValue, node);
    }

    #region callback SendCrcPreloadValue

    /// <summary>
    /// Callback for SendCrcPreloadValue
    /// </summary>
    private void Callback_ReadCrcPreloadValue(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Rows.Add(message.Data[0]);
    }
    #endregion
    protected override void OnReset()
    {
        // A fresh dictionary drops every recorded value, which allows each field to be written
        // again and restarts the CRC input.
        _calculateCrc = new Dictionary<byte, List<byte>>();
    }

    /// <summary>
    /// The CRC covers only fields written since the last reset, because values already on the
    /// device but not written here are not in the dictionary.
    /// </summary>
    protected override void RefreshCrcValue(NetworkNode node)
    {
        List<byte> buffer = new List<byte>();

        // Ordering by key puts bytes in offset order, not write order, so writing Ipi before
        // Enabled still places each field's bytes at its own offset position.
        foreach (var pair in _calculateCrc.OrderBy(x=>x.Key))
        {
            // Multi-byte fields such as CodedLightData and SymbolRate add all of their bytes in
            // the order they were sent.
            buffer.AddRange(pair.Value);
        }
        // The CRC is computed over the joined bytes in one pass. With no recorded writes the
        // buffer is empty and whatever that yields is written.
        var crc = Calculation.Calculate8BitPolynomialCrcWithInversedOutput(buffer.ToArray());
        // The CRC gets the same unlock, write and lock sequence as the other fields, and it is not
        // itself added to the dictionary.
        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);
        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Crc, new byte[] {crc}, node);
        LockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);
    }

    protected override void WriteIpi(byte ipi, NetworkNode node)
    {
        // Ipi is recorded and written as one raw byte at its enum offset.
        _calculateCrc.Add((byte)CodedLightInjector.Ipi, new List<byte>() {ipi});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Ipi, new byte[] {ipi}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendIpi(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Ipi, 1, Callback_ReadIpi, node);
    }

    #region callback SendIpi

    /// <summary>
    /// Callback for SendIpi
    /// </summary>
    private void Callback_ReadIpi(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Ipi].Rows.Add(message.Data[0]);
    }
    #endregion

    protected override void WriteImi(byte imi, NetworkNode node)
    {
        // Imi follows the same record, unlock, write and lock pattern as Ipi.
        _calculateCrc.Add((byte)CodedLightInjector.Imi, new List<byte>() {imi});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Imi, new byte[] {imi}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendImi(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.Imi, 1, Callback_ReadImi, node);
    }

    #region callback SendImi

    /// <summary>
    /// Callback for SendImi
    /// </summary>
    private void Callback_ReadImi(CommunicationMessage message)
    {
        FeatureData[FeatureSet.CodedLightInjector.Imi].Rows.Add(message.Data[0]);
    }
    #endregion

    protected override void WriteUseCrc(bool enabled, NetworkNode node)
    {
        // This uses the same 0 or 1 encoding as Enabled and UseRandomData, and Callback_ReadUseCrc
        // decodes it as nonzero means true.
        byte data = (byte)(enabled ? 1 : 0);

        _calculateCrc.Add((byte)CodedLightInjector.UseCrc, new List<byte>() {data});

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.UseCrc, new byte[] {data}, node);

        LockMemoryBank((ushort)MemoryBank.CodedLightInjector, node);
    }

    protected override void SendUseCrc(NetworkNode node)
    {
        ReadMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.UseCrc, 1, Callback_ReadUseCrc, node);
    }

    #region callback SendUseCrc

    /// <summary>
    /// Callback for SendUseCrc
    /// </summary>
    private void Callback_ReadUseCrc(CommunicationMessage message)
    {
        // Any nonzero byte reads back as true.
        FeatureData[FeatureSet.CodedLightInjector.UseCrc].Rows.Add(message.Data[0] > 0);
    }
    #endregion

    protected override void WriteSymbolRate(byte[] data, NetworkNode node)
    {
        // Array.Reverse works in place, so the caller's array is also reversed. For example,
        // {0x2C, 0x01} becomes {0x01, 0x2C}, the high-byte-first order that
        // Callback_ReadSymbolRate parses as 300.
        Array.Reverse(data);

        // The reversed bytes are recorded, so the CRC input uses the same byte order as device
        // memory.
        _calculateCrc.Add((byte)CodedLightInjector.SymbolRate, data.ToList());

        UnlockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);

        WriteMemoryBank((ushort) MemoryBank.CodedLightInjector, (byte) CodedLightInjector.SymbolRate, data, node);

        LockMemoryBank((ushort) MemoryBank.CodedLightInjector, node);
    }
}
