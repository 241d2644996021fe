/*
 * Moves the coded light injector settings between three forms: a saved-file form, the view model,
 * and the script object the base class exposes as Script. GetFeatureData packs the current Model
 * into a FeatureData whose items are one-row, one-column DataTables keyed by setting name.
 * SetFeatureData goes the other way: it converts loaded data to the model's version, checks that
 * every expected item exists, and fills a clone of the model. The Read methods ask the script for
 * each setting, and HandleFeatureDataReceived copies values fetched from the script into TempModel
 * by setting name. The Write methods push Model values to the script; WriteConfiguration ends with
 * a CRC refresh step.
 */
using FeatureCodedLightInjector;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Utility;

/// <summary>
/// Model, TempModel, Script, FeatureId and the helpers used here are inherited from
/// FeatureDataHandlerBase. The casts in this class assume Model and TempModel hold
/// CodedLightInjectorViewModelData and Script holds a CodedLightInjectorScript; anything else
/// throws InvalidCastException at first use.
/// </summary>
class CodedLightInjectorDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
  /// <summary>
  /// The base receives the view model together with the feature's name set, from which it supplies
  /// the members used below.
  /// </summary>
  public CodedLightInjectorDataHandler(FeatureViewModel viewModel)
    : base(viewModel, FeatureSet.CodedLightInjector)
  {
  }

  /// <summary>
  /// Typed view of Model, which is the source for saving and for writing to the script.
  /// </summary>
  private CodedLightInjectorViewModelData ModelCodedLightInjector
  {
    get { return ((CodedLightInjectorViewModelData)Model); }
  }

  /// <summary>
  /// Typed view of TempModel, which is the target of values read back from the script, so a read
  /// does not touch Model directly.
  /// </summary>
  private CodedLightInjectorViewModelData TempModelCodedLightInjector
  {
    get { return ((CodedLightInjectorViewModelData)TempModel); }
  }

  /// <summary>
  /// Saving is allowed only when the current model reports itself valid.
  /// </summary>
  public bool IsDataValidForSaving()
  {
    return Model.IsValid;
  }

  /// <summary>
  /// Returns a FeatureData in every case: with all items when the model is valid and allowSaving is
  /// true, and with only the header otherwise. Only the invalid case raises an error message.
  /// </summary>
  public FeatureData GetFeatureData(bool allowSaving)
  {
    // The header (id, extension, version) is filled before any check, so even a rejected or
    // non-saving call yields an identifiable result.
    FeatureData result = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

    if (!ModelCodedLightInjector.IsValid)
    {
      InvokeErrorMessage(Strings.FeatureCodedLightInjector_ConfigurationOutOfRange, null);
      return result;
    }

    // With allowSaving false, no items are added and no error is reported.
    if (allowSaving)
    {
      // Each setting uses the same layout: a DataTable named after the setting, one column of that
      // name with a fixed type, and one row holding the model's value. SetFeatureData reads back
      // from exactly these names and types.
      FeatureItemData useCrcItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.UseCrc,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.UseCrc)
      };
      useCrcItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.UseCrc, typeof(bool));
      useCrcItem.FeatureData.Rows.Add(ModelCodedLightInjector.UseCrc.Value);
      result.ItemData.Add(useCrcItem.ItemName, useCrcItem);

      FeatureItemData crcInitItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.CrcPreloadValue,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.CrcPreloadValue),
      };
      crcInitItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.CrcPreloadValue, typeof(byte));
      crcInitItem.FeatureData.Rows.Add(ModelCodedLightInjector.CrcPreloadValue.Value);
      result.ItemData.Add(crcInitItem.ItemName, crcInitItem);

      FeatureItemData imiItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.Imi,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.Imi)
      };
      imiItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.Imi, typeof(byte));
      imiItem.FeatureData.Rows.Add(ModelCodedLightInjector.Imi.Value);
      result.ItemData.Add(imiItem.ItemName, imiItem);

      FeatureItemData ipiItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.Ipi,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.Ipi)
      };
      ipiItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.Ipi, typeof(byte));
      ipiItem.FeatureData.Rows.Add(ModelCodedLightInjector.Ipi.Value);
      result.ItemData.Add(ipiItem.ItemName, ipiItem);

      FeatureItemData useRandItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.UseRandomData,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.UseRandomData)
      };
      useRandItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.UseRandomData, typeof(bool));
      useRandItem.FeatureData.Rows.Add(ModelCodedLightInjector.UseRandomData.Value);
      result.ItemData.Add(useRandItem.ItemName, useRandItem);

      // The Enabled item is written only when the model has an enabled flag, and its value comes
      // from FeatureEnabled rather than a .Value property.
      if (Model.HasEnabled)
      {
        FeatureItemData item = new FeatureItemData
        {
          ItemName = FeatureSet.CodedLightInjector.Enabled,
          FeatureData = new DataTable(FeatureSet.CodedLightInjector.Enabled)
        };
        item.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.Enabled, typeof(bool));
        item.FeatureData.Rows.Add(ModelCodedLightInjector.FeatureEnabled);
        result.ItemData.Add(item.ItemName, item);
      }

      FeatureItemData symbolRateItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.SymbolRate,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.SymbolRate)
      };
      // SymbolRate is the only UInt16 column; the other numeric settings use byte. SetFeatureData
      // unboxes to these exact types.
      symbolRateItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.SymbolRate, typeof(UInt16));
      symbolRateItem.FeatureData.Rows.Add(ModelCodedLightInjector.SymbolRate.Value);
      result.ItemData.Add(symbolRateItem.ItemName, symbolRateItem);

      FeatureItemData imodItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.ModulationDepth,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.ModulationDepth)
      };
      imodItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.ModulationDepth, typeof(byte));
      imodItem.FeatureData.Rows.Add(ModelCodedLightInjector.ModulationDepth.Value);
      result.ItemData.Add(imodItem.ItemName, imodItem);

      FeatureItemData absrelItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.AbsRel,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.AbsRel)
      };
      absrelItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.AbsRel, typeof(byte));
      absrelItem.FeatureData.Rows.Add(ModelCodedLightInjector.AbsRel.Value);
      result.ItemData.Add(absrelItem.ItemName, absrelItem);

      FeatureItemData dataLengthItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.DataLength,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.DataLength)
      };
      dataLengthItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.DataLength, typeof(byte));
      dataLengthItem.FeatureData.Rows.Add(ModelCodedLightInjector.DataLength.Value);
      result.ItemData.Add(dataLengthItem.ItemName, dataLengthItem);

      FeatureItemData codedLightDataItem = new FeatureItemData
      {
        ItemName = FeatureSet.CodedLightInjector.CodedLightData,
        FeatureData = new DataTable(FeatureSet.CodedLightInjector.CodedLightData)
      };
      // The coded light payload is stored as a string column, not as bytes.
      codedLightDataItem.FeatureData.Columns.Add(FeatureSet.CodedLightInjector.CodedLightData, typeof(string));
      codedLightDataItem.FeatureData.Rows.Add(ModelCodedLightInjector.CodedLightData.Value);
      result.ItemData.Add(codedLightDataItem.ItemName, codedLightDataItem);
    }

    return result;
  }

  /// <summary>
  /// Returns a new model built from the loaded data, or null after reporting an error. Model itself
  /// is never modified here. The two flags choose whether Enabled and the configuration values are
  /// taken from the file; anything not loaded keeps the cloned current value.
  /// </summary>
  public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
  {
    // The loaded data is brought to the version of the model currently in use, not to the version
    // stored in the file.
    int version = Model.FeatureVersion;
    IFeatureConversion conversion = new CodedLightConversion();
    
    // This error message names the file's own id and version, because those are what could not be
    // converted.
    if (!conversion.ConversionPossible(data, version))
    {
      InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, data.FeatureId, data.FeatureVersion), null);
      return null;
    }

    // Any exception thrown during conversion is reported as invalid loaded data, and the load is
    // abandoned with null.
    try
    {
      List<string> conversionTrace = new List<string>();
      conversion.ConvertData(data, version, conversionTrace);
    }
    catch(Exception)
    {
      InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, data.FeatureId), null);
      return null;
    }

    // Key presence is checked before the dictionary lookups below so that they cannot throw
    // KeyNotFoundException. Row count and value types are not checked.
    if (!IsValid(data))
    {
      InvokeErrorMessage(String.Format(FeatureGenericStrings.DataHandler_Error_LoadedDataIsNotValid, FeatureId), null);
      return null;
    }

    // Working on a clone means a rejected or discarded load leaves the live model untouched.
    CodedLightInjectorViewModelData tempModel = (CodedLightInjectorViewModelData)ModelCodedLightInjector.Clone();

    if (allowLoadingEnabled)
    {
      var item = data.ItemData[FeatureSet.CodedLightInjector.Enabled];
      tempModel.FeatureEnabled = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Enabled];
    }

    if (allowLoadingConfiguration)
    {
      var item = data.ItemData[FeatureSet.CodedLightInjector.UseCrc];
      // These casts unbox, so each stored object must be exactly the expected type. For example, a
      // SymbolRate stored as an int would throw InvalidCastException here, outside the try block
      // above.
      tempModel.UseCrc.Value = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseCrc];
      item = data.ItemData[FeatureSet.CodedLightInjector.CrcPreloadValue];
      tempModel.CrcPreloadValue.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CrcPreloadValue];
      item = data.ItemData[FeatureSet.CodedLightInjector.Imi];
      tempModel.Imi.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Imi];
      item = data.ItemData[FeatureSet.CodedLightInjector.Ipi];
      tempModel.Ipi.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.Ipi];
      item = data.ItemData[FeatureSet.CodedLightInjector.UseRandomData];
      tempModel.UseRandomData.Value = (bool)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.UseRandomData];
      item = data.ItemData[FeatureSet.CodedLightInjector.SymbolRate];
      tempModel.SymbolRate.Value = (UInt16)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.SymbolRate];
      item = data.ItemData[FeatureSet.CodedLightInjector.ModulationDepth];
      tempModel.ModulationDepth.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.ModulationDepth];
      item = data.ItemData[FeatureSet.CodedLightInjector.AbsRel];
      tempModel.AbsRel.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.AbsRel];
      item = data.ItemData[FeatureSet.CodedLightInjector.DataLength];
      tempModel.DataLength.Value = (byte)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.DataLength];
      item = data.ItemData[FeatureSet.CodedLightInjector.CodedLightData];
      tempModel.CodedLightData.Value = (string)item.FeatureData.Rows[0][FeatureSet.CodedLightInjector.CodedLightData];
    }

    // Validation runs only after every assignment, so its result reflects the combined loaded
    // values. The model is returned whatever Validate finds.
    tempModel.Validate();

    return tempModel;
  }

  /// <summary>
  /// Pairs the enabled-read helper with the Enabled name for the base's read/write wrapper.
  /// </summary>
  public override void ReadEnabled()
  {
    ExecuteReadWriteFunction(ReadEnabledNode, FeatureSet.CodedLightInjector.Enabled);
  }

  /// <summary>
  /// Issues one read per configuration setting, each tagged with its setting name. Crc is not read
  /// here, although WriteConfiguration writes it.
  /// </summary>
  public override void ReadConfiguration()
  {
    ExecuteReadWriteFunction(ReadUseCrcNode, FeatureSet.CodedLightInjector.UseCrc);
    ExecuteReadWriteFunction(ReadCrcPreloadValueNode, FeatureSet.CodedLightInjector.CrcPreloadValue);
    ExecuteReadWriteFunction(ReadImiNode, FeatureSet.CodedLightInjector.Imi);
    ExecuteReadWriteFunction(ReadIpiNode, FeatureSet.CodedLightInjector.Ipi);
    ExecuteReadWriteFunction(ReadUseRandomDataNode, FeatureSet.CodedLightInjector.UseRandomData);
    ExecuteReadWriteFunction(ReadSymbolRateNode, FeatureSet.CodedLightInjector.SymbolRate);
    ExecuteReadWriteFunction(ReadModulationDepthNode, FeatureSet.CodedLightInjector.ModulationDepth);
    ExecuteReadWriteFunction(ReadAbsRelNode, FeatureSet.CodedLightInjector.AbsRel);
    ExecuteReadWriteFunction(ReadDataLengthNode, FeatureSet.CodedLightInjector.DataLength);
    ExecuteReadWriteFunction(ReadCodedLightDataNode, FeatureSet.CodedLightInjector.CodedLightData);
  }

  public override void WriteEnabled()
  {
    // Unlike WriteConfiguration, this resets the script before the SetEnabled call.
    CodedLightInjectorScript script = (CodedLightInjectorScript)Script;
    script.Reset();
    // The lambda reads Model.FeatureEnabled when the wrapper invokes it, not when the lambda is
    // created.
    ExecuteReadWriteFunction(() => script.SetEnabled(Model.FeatureEnabled, WriteNode), FeatureSet.CodedLightInjector.Enabled);
  }

  public override void WriteConfiguration()
  {
    CodedLightInjectorScript script = (CodedLightInjectorScript)Script;
    // Each setter is wrapped separately and tagged with its setting name, and each value is read
    // from Model when its lambda runs.
    ExecuteReadWriteFunction(() => script.SetUseCrc(ModelCodedLightInjector.UseCrc.Value, WriteNode), FeatureSet.CodedLightInjector.UseCrc);
    ExecuteReadWriteFunction(() => script.SetCrcPreloadValue(ModelCodedLightInjector.CrcPreloadValue.Value, WriteNode), FeatureSet.CodedLightInjector.CrcPreloadValue);
    ExecuteReadWriteFunction(() => script.SetImi(ModelCodedLightInjector.Imi.Value, WriteNode), FeatureSet.CodedLightInjector.Imi);
    ExecuteReadWriteFunction(() => script.SetIpi(ModelCodedLightInjector.Ipi.Value, WriteNode), FeatureSet.CodedLightInjector.Ipi);
    ExecuteReadWriteFunction(() => script.SetUseRandomData(ModelCodedLightInjector.UseRandomData.Value, WriteNode), FeatureSet.CodedLightInjector.UseRandomData);
    ExecuteReadWriteFunction(() => script.SetSymbolRate(ModelCodedLightInjector.SymbolRate.Value, WriteNode), FeatureSet.CodedLightInjector.SymbolRate);
    ExecuteReadWriteFunction(() => script.SetModulationDepth(ModelCodedLightInjector.ModulationDepth.Value, WriteNode), FeatureSet.CodedLightInjector.ModulationDepth);
    ExecuteReadWriteFunction(() => script.SetAbsRel(ModelCodedLightInjector.AbsRel.Value, WriteNode), FeatureSet.CodedLightInjector.AbsRel);
    ExecuteReadWriteFunction(() => script.SetDataLength(ModelCodedLightInjector.DataLength.Value, WriteNode), FeatureSet.CodedLightInjector.DataLength);
    ExecuteReadWriteFunction(() => script.SetCodedLightData(ModelCodedLightInjector.CodedLightData.Value, WriteNode), FeatureSet.CodedLightInjector.CodedLightData);
    // RefreshCrc comes after every value setter; moving it earlier would run it before the later
    // values are set.
    ExecuteReadWriteFunction(() => script.RefreshCrc(WriteNode), FeatureSet.CodedLightInjector.Crc);
  }

  /// <summary>
  /// Fetches the script's table for the given name and copies its first row into TempModel. A name
  /// that matches no branch, such as Crc, is fetched and then ignored. An empty table throws on
  /// Rows[0].
  /// </summary>
  public override void HandleFeatureDataReceived(string featureName)
  {
    DataTable data = Script.GetData(featureName);

    if (featureName == FeatureSet.CodedLightInjector.Enabled)
    {
      // Field<T> throws InvalidCastException when the cell is DBNull and T is a value type such as
      // bool, byte or UInt16.
      TempModelCodedLightInjector.FeatureEnabled = data.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.Enabled);
    }
    else if (featureName == FeatureSet.CodedLightInjector.UseCrc)
    {
      TempModelCodedLightInjector.UseCrc.Value = data.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseCrc);
    }
    else if (featureName == FeatureSet.CodedLightInjector.CrcPreloadValue)
    {
      TempModelCodedLightInjector.CrcPreloadValue.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.CrcPreloadValue);
    }
    else if (featureName == FeatureSet.CodedLightInjector.Imi)
    {
      TempModelCodedLightInjector.Imi.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Imi);
    }
    else if (featureName == FeatureSet.CodedLightInjector.Ipi)
    {
      TempModelCodedLightInjector.Ipi.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.Ipi);
    }
    else if (featureName == FeatureSet.CodedLightInjector.UseRandomData)
    {
      TempModelCodedLightInjector.UseRandomData.Value = data.Rows[0].Field<bool>(FeatureSet.CodedLightInjector.UseRandomData);
    }
    else if (featureName == FeatureSet.CodedLightInjector.SymbolRate)
    {
      TempModelCodedLightInjector.SymbolRate.Value = data.Rows[0].Field<UInt16>(FeatureSet.CodedLightInjector.SymbolRate);
    }
    else if (featureName == FeatureSet.CodedLightInjector.DataLength)
    {
      TempModelCodedLightInjector.DataLength.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.DataLength);
    }
    else if (featureName == FeatureSet.CodedLightInjector.CodedLightData)
    {
      // For a string, Field<string> returns null when the cell is DBNull, so CodedLightData can
      // end up null where the other settings would throw.
      TempModelCodedLightInjector.CodedLightData.Value = data.Rows[0].Field<string>(FeatureSet.CodedLightInjector.CodedLightData);
    }
    else if (featureName == FeatureSet.CodedLightInjector.ModulationDepth)
    {
      TempModelCodedLightInjector.ModulationDepth.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.ModulationDepth);
    }
    else if (featureName == FeatureSet.CodedLightInjector.AbsRel)
    {
      TempModelCodedLightInjector.AbsRel.Value = data.Rows[0].Field<byte>(FeatureSet.CodedLightInjector.AbsRel);
    }
  }

  /// <summary>
  /// Reports whether all eleven item names that SetFeatureData reads are present as keys. Enabled
  /// is required even when allowLoadingEnabled is false, and Crc is not required.
  /// </summary>
  private static bool IsValid(FeatureData data)
  {
    string[] itemNames = new string[]
    {
      FeatureSet.CodedLightInjector.AbsRel,
      FeatureSet.CodedLightInjector.CodedLightData,
      FeatureSet.CodedLightInjector.CrcPreloadValue,
      FeatureSet.CodedLightInjector.DataLength,
      FeatureSet.CodedLightInjector.Enabled,
      FeatureSet.CodedLightInjector.Imi,
      FeatureSet.CodedLightInjector.Ipi,
      FeatureSet.CodedLightInjector.ModulationDepth,
      FeatureSet.CodedLightInjector.SymbolRate,
      FeatureSet.CodedLightInjector.UseCrc,
      FeatureSet.CodedLightInjector.UseRandomData
    };

    // All stops at the first missing key and returns false.
    return itemNames.All(data.ItemData.ContainsKey);
  }

  /// <summary>
  /// Each read helper casts Script and calls the matching Reset method, passing ReadNode as the
  /// argument. The cast throws if Script is not a CodedLightInjectorScript.
  /// </summary>
  private void ReadEnabledNode()
  {
    ((CodedLightInjectorScript)Script).ResetEnabled(ReadNode);
  }

  /// <summary>
  /// Same pattern for UseCrc.
  /// </summary>
  private void ReadUseCrcNode()
  {
    ((CodedLightInjectorScript)Script).ResetUseCrc(ReadNode);
  }

  private void ReadCrcPreloadValueNode()
  {
    ((CodedLightInjectorScript)Script).ResetCrcPreloadValue(ReadNode);
  }

  private void ReadImiNode()
  {
    ((CodedLightInjectorScript)Script).ResetImi(ReadNode);
  }

  private void ReadIpiNode()
  {
    ((CodedLightInjectorScript)Script).ResetIpi(ReadNode);
  }

  private void ReadUseRandomDataNode()
  {
    ((CodedLightInjectorScript)Script).ResetUseRandomData(ReadNode);
  }

  /// <summary>
  /// Same pattern for SymbolRate, whose value HandleFeatureDataReceived expects as UInt16.
  /// </summary>
  private void ReadSymbolRateNode()
  {
    ((CodedLightInjectorScript)Script).ResetSymbolRate(ReadNode);
  }

  private void ReadModulationDepthNode()
  {
    ((CodedLightInjectorScript)Script).ResetModulationDepth(ReadNode);
  }

  private void ReadAbsRelNode()
  {
    ((CodedLightInjectorScript)Script).ResetAbsRel(ReadNode);
  }

  private void ReadDataLengthNode()
  {
    ((CodedLightInjectorScript)Script).ResetDataLength(ReadNode);
  }

  /// <summary>
  /// Same pattern for the coded light payload, whose value HandleFeatureDataReceived expects as a
  /// string.
  /// </summary>
  private void ReadCodedLightDataNode()
  {
    ((CodedLightInjectorScript)Script).ResetCodedLightData(ReadNode);
  }

}
