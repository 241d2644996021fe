/*
 * Keeps a local data table for each setting of a coded light injector and turns every read or
 * write request into an action queued through the FeatureScript base. Each Reset method clears
 * that setting's table and queues a Get action that calls the matching abstract Send method. Each
 * Set method may check the value against a ConstantLookup bound, then clears the table and queues
 * a Set action that calls the matching abstract Write method. Derived classes provide the Send,
 * Write, OnReset and RefreshCrcValue bodies, so they decide what reaches the node and what goes
 * back into the tables.
 */
using System;
using System.Data;
using System.Text;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

/// <summary>
/// Shared base for the injector script. It owns the table layout and the queuing order, and
/// subclasses supply the code that talks to the node.
/// </summary>
internal abstract class CodedLightInjectorScript : FeatureScript
{
    #region Script Constructors

    /// <summary>
    /// Registers twelve tables in FeatureData, one per setting. Each table has one column, and the
    /// column has the same name as the table's key, so rows are read and written under that single
    /// name.
    /// </summary>
    protected CodedLightInjectorScript(ICommunicationManager commManager)
        : base(commManager)
    {
        #region Internal Feature Data Initialization

        // Boolean settings (UseCrc, UseRandomData, Enabled) get bool columns. Most numeric
        // settings get byte columns, matching the byte parameters of their setters.
        base.FeatureData.Add(FeatureSet.CodedLightInjector.UseCrc, new DataTable(FeatureSet.CodedLightInjector.UseCrc)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.UseCrc, typeof(bool) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(System.Byte) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.Imi, new DataTable(FeatureSet.CodedLightInjector.Imi)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.Imi, typeof(System.Byte) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.Ipi, new DataTable(FeatureSet.CodedLightInjector.Ipi)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.Ipi, typeof(System.Byte) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.UseRandomData, new DataTable(FeatureSet.CodedLightInjector.UseRandomData)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.UseRandomData, typeof(bool) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.Enabled, new DataTable(FeatureSet.CodedLightInjector.Enabled)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.Enabled, typeof(bool) },
            },
        });
        // UInt16 matches the ushort taken by SetSymbolRate, although the value is handed to
        // WriteSymbolRate as a byte array.
        base.FeatureData.Add(FeatureSet.CodedLightInjector.SymbolRate, new DataTable(FeatureSet.CodedLightInjector.SymbolRate)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.SymbolRate, typeof(System.UInt16) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.ModulationDepth, new DataTable(FeatureSet.CodedLightInjector.ModulationDepth)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.ModulationDepth, typeof(System.Byte) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.AbsRel, new DataTable(FeatureSet.CodedLightInjector.AbsRel)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.AbsRel, typeof(System.Byte) },
            },
        });
        base.FeatureData.Add(FeatureSet.CodedLightInjector.DataLength, new DataTable(FeatureSet.CodedLightInjector.DataLength)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.DataLength, typeof(System.Byte) },
            },
        });
        // Stored as a string, while SetCodedLightData passes parsed bytes to WriteCodedLightData.
        base.FeatureData.Add(FeatureSet.CodedLightInjector.CodedLightData, new DataTable(FeatureSet.CodedLightInjector.CodedLightData)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.CodedLightData, typeof(string) },
            },
        });
        // Crc has a Send method and a refresh action but no Write method, so this class never sets
        // it to a value directly.
        base.FeatureData.Add(FeatureSet.CodedLightInjector.Crc, new DataTable(FeatureSet.CodedLightInjector.Crc)
        {
            Columns =
            {
                { FeatureSet.CodedLightInjector.Crc, typeof(System.Byte) },
            },
        });

        #endregion
    }

    #endregion

    #region Members

    protected const char PADDING_CHARACTER = '\u0000';

    #endregion

    #region Abstract Methods

    /// <summary>
    /// Send methods back the Get actions queued by the Reset methods. Write methods back the Set
    /// actions and receive the value already validated or converted.
    /// </summary>
    protected abstract void SendUseCrc(NetworkNode node);

    protected abstract void WriteUseCrc(bool enabled, NetworkNode node);

    protected abstract void SendCrcPreloadValue(NetworkNode node);

    protected abstract void WriteCrcPreloadValue(byte data, NetworkNode node);

    protected abstract void SendImi(NetworkNode node);

    protected abstract void WriteImi(byte data, NetworkNode node);

    protected abstract void SendIpi(NetworkNode node);

    protected abstract void WriteIpi(byte data, NetworkNode node);

    protected abstract void SendUseRandomData(NetworkNode node);

    protected abstract void WriteUseRandomData(bool enabled, NetworkNode node);

    protected abstract void SendEnabled(NetworkNode node);

    protected abstract void WriteEnabled(bool enabled, NetworkNode node);

    protected abstract void SendSymbolRate(NetworkNode node);

    /// <summary>
    /// Receives the two bytes that BitConverter makes from the ushort in SetSymbolRate.
    /// </summary>
    protected abstract void WriteSymbolRate(byte[] data, NetworkNode node);

    protected abstract void SendModulationDepth(NetworkNode node);

    protected abstract void WriteModulationDepth(byte data, NetworkNode node);

    protected abstract void SendAbsRel(NetworkNode node);

    protected abstract void WriteAbsRel(byte data, NetworkNode node);

    protected abstract void SendDataLength(NetworkNode node);

    protected abstract void WriteDataLength(byte data, NetworkNode node);

    protected abstract void SendCodedLightData(NetworkNode node);

    /// <summary>
    /// Receives the result of Conversion.ParseHexStringToByteArray on the caller's string.
    /// </summary>
    protected abstract void WriteCodedLightData(byte[] data, NetworkNode node);

    protected abstract void SendCrc(NetworkNode node);

    /// <summary>
    /// Called directly by Reset, with no queuing and no table cleared here.
    /// </summary>
    protected abstract void OnReset();

    /// <summary>
    /// Backs the Set action queued by RefreshCrc. It takes no value, so whatever gets written comes
    /// from the subclass.
    /// </summary>
    protected abstract void RefreshCrcValue(NetworkNode node);

    #endregion

    #region Feature Action Methods

    /// <summary>
    /// Unlike the per-setting methods, this runs OnReset at once on the calling thread of control
    /// and leaves the FeatureData tables as they are.
    /// </summary>
    internal void Reset()
    {
        this.OnReset();
    }

    /// <summary>
    /// Clearing first drops the old rows, so the table stays empty until the derived Send code
    /// stores a fresh value. Readers in between see no row rather than a stale one.
    /// </summary>
    internal void ResetUseCrc(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
        // The lambda captures node, so the Send call targets the node given here whenever the
        // queue runs it. The setting name and ReadWriteStatus.Get tag the action for the queue.
        this.QueueAction(() => this.SendUseCrc(node), FeatureSet.CodedLightInjector.UseCrc, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Same order as the Reset methods: clear, then queue. The Set tag and the captured value go to
    /// WriteUseCrc.
    /// </summary>
    internal void SetUseCrc(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.UseCrc].Clear();
        this.QueueAction(() => this.WriteUseCrc(enabled, node), FeatureSet.CodedLightInjector.UseCrc, ReadWriteStatus.Set, node);
    }

    internal void ResetEnabled(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
        this.QueueAction(() => this.SendEnabled(node), FeatureSet.CodedLightInjector.Enabled, ReadWriteStatus.Get, node);
    }

    internal void SetEnabled(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Enabled].Clear();
        this.QueueAction(() => this.WriteEnabled(enabled, node), FeatureSet.CodedLightInjector.Enabled, ReadWriteStatus.Set, node);
    }

    internal void ResetSymbolRate(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();
        this.QueueAction(() => this.SendSymbolRate(node), FeatureSet.CodedLightInjector.SymbolRate, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Bounds are inclusive, from ConstantLookup.fo(12) to fo(13). The check runs before the Clear,
    /// so a rejected value throws ArgumentException and leaves both the table and the queue
    /// untouched.
    /// </summary>
    internal void SetSymbolRate(ushort data, NetworkNode node)
    {
        if ((data < ConstantLookup.fo(12)) ||
            (data > ConstantLookup.fo(13)))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.CodedLightInjector.SymbolRate, ProductHardware.CodedLightInjector.ProductName));
        }

        base.FeatureData[FeatureSet.CodedLightInjector.SymbolRate].Clear();
        // GetBytes on a ushort always yields two bytes in the machine's byte order. For example,
        // 1000 (0x03E8) becomes { 0xE8, 0x03 } on a little-endian machine. Conversion happens
        // inside the lambda, when the action runs.
        this.QueueAction(() => this.WriteSymbolRate(BitConverter.GetBytes(data), node), FeatureSet.CodedLightInjector.SymbolRate, ReadWriteStatus.Set, node);
    }

    internal void ResetModulationDepth(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();
        this.QueueAction(() => this.SendModulationDepth(node), FeatureSet.CodedLightInjector.ModulationDepth, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Inclusive range from fo(11) to fo(14). Out-of-range input throws before anything is cleared
    /// or queued.
    /// </summary>
    internal void SetModulationDepth(byte data, NetworkNode node)
    {
        if ((data < ConstantLookup.fo(11)) ||
            (data > ConstantLookup.fo(14)))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.CodedLightInjector.ModulationDepth, ProductHardware.CodedLightInjector.ProductName));
        }

        base.FeatureData[FeatureSet.CodedLightInjector.ModulationDepth].Clear();
        this.QueueAction(() => this.WriteModulationDepth(data, node), FeatureSet.CodedLightInjector.ModulationDepth, ReadWriteStatus.Set, node);
    }

    internal void ResetAbsRel(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();
        this.QueueAction(() => this.SendAbsRel(node), FeatureSet.CodedLightInjector.AbsRel, ReadWriteStatus.Get, node);
    }

    internal void SetAbsRel(byte data, NetworkNode node)
    {
        // A byte cannot be negative, so only an upper bound is checked: values equal to or above
        // fo(1) throw, and anything below it passes.
        if (data >= ConstantLookup.fo(1))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.CodedLightInjector.AbsRel, ProductHardware.CodedLightInjector.ProductName));
        }

        base.FeatureData[FeatureSet.CodedLightInjector.AbsRel].Clear();
        this.QueueAction(() => this.WriteAbsRel(data, node), FeatureSet.CodedLightInjector.AbsRel, ReadWriteStatus.Set, node);
    }

    internal void ResetDataLength(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();
        this.QueueAction(() => this.SendDataLength(node), FeatureSet.CodedLightInjector.DataLength, ReadWriteStatus.Get, node);
    }

    internal void SetDataLength(byte data, NetworkNode node)
    {
        // Inclusive range from fo(0) to fo(3). Because the parameter is a byte, the lower check
        // only matters if fo(0) is above zero.
        if ((data < ConstantLookup.fo(0)) ||
            (data > ConstantLookup.fo(3)))
        {
            throw new ArgumentException(String.Format(FeatureGenericStrings.Script_FeatureValueNotWithinRange, FeatureSet.CodedLightInjector.DataLength, ProductHardware.CodedLightInjector.ProductName));
        }

        base.FeatureData[FeatureSet.CodedLightInjector.DataLength].Clear();
        this.QueueAction(() => this.WriteDataLength(data, node), FeatureSet.CodedLightInjector.DataLength, ReadWriteStatus.Set, node);
    }

    internal void ResetCodedLightData(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();
        this.QueueAction(() => this.SendCodedLightData(node), FeatureSet.CodedLightInjector.CodedLightData, ReadWriteStatus.Get, node);
    }

    internal void SetCodedLightData(string value, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.CodedLightData].Clear();
        // No check runs here. The hex string is parsed inside the lambda, so a string
        // ParseHexStringToByteArray rejects fails only when the queued action is invoked, after
        // the table has already been cleared.
        this.QueueAction(() => this.WriteCodedLightData(Conversion.ParseHexStringToByteArray(value), node), FeatureSet.CodedLightInjector.CodedLightData, ReadWriteStatus.Set, node);
    }

    internal void ResetCrc(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
        this.QueueAction(() => this.SendCrc(node), FeatureSet.CodedLightInjector.Crc, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Clears the cached Crc and queues RefreshCrcValue under the Set tag, although no value is
    /// passed in.
    /// </summary>
    internal void RefreshCrc(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Crc].Clear();
        this.QueueAction(() => this.RefreshCrcValue(node), FeatureSet.CodedLightInjector.Crc, ReadWriteStatus.Set, node);
    }

    internal void ResetCrcPreloadValue(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
        this.QueueAction(() => this.SendCrcPreloadValue(node), FeatureSet.CodedLightInjector.CrcPreloadValue, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Any byte is accepted as the preload value, and it is forwarded to WriteCrcPreloadValue
    /// unchanged.
    /// </summary>
    internal void SetCrcPreloadValue(byte data, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.CrcPreloadValue].Clear();
        this.QueueAction(() => this.WriteCrcPreloadValue(data, node), FeatureSet.CodedLightInjector.CrcPreloadValue, ReadWriteStatus.Set, node);
    }

    internal void ResetIpi(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
        this.QueueAction(() => this.SendIpi(node), FeatureSet.CodedLightInjector.Ipi, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Any byte is accepted; there is no ConstantLookup bound, unlike the other byte setters above.
    /// </summary>
    internal void SetIpi(byte data, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Ipi].Clear();
        this.QueueAction(() => this.WriteIpi(data, node), FeatureSet.CodedLightInjector.Ipi, ReadWriteStatus.Set, node);
    }

    internal void ResetImi(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
        this.QueueAction(() => this.SendImi(node), FeatureSet.CodedLightInjector.Imi, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// Same unchecked clear-then-queue pattern as SetIpi, sending the byte to WriteImi.
    /// </summary>
    internal void SetImi(byte data, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.Imi].Clear();
        this.QueueAction(() => this.WriteImi(data, node), FeatureSet.CodedLightInjector.Imi, ReadWriteStatus.Set, node);
    }

    internal void ResetUseRandomData(NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
        this.QueueAction(() => this.SendUseRandomData(node), FeatureSet.CodedLightInjector.UseRandomData, ReadWriteStatus.Get, node);
    }

    /// <summary>
    /// The bool is captured by the lambda and reaches WriteUseRandomData only when the queue
    /// invokes the action.
    /// </summary>
    internal void SetUseRandomData(bool enabled, NetworkNode node)
    {
        base.FeatureData[FeatureSet.CodedLightInjector.UseRandomData].Clear();
        this.QueueAction(() => this.WriteUseRandomData(enabled, node), FeatureSet.CodedLightInjector.UseRandomData, ReadWriteStatus.Set, node);
    }

    #endregion
}
