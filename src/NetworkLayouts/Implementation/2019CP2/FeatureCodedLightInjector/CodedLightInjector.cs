/// <summary>
/// The 2019CP2 memory map of the coded light injector bank: the offset of each item.
/// CodedLightData has room for DataLengthExtended bytes; SymbolRate takes two bytes, every other item one.
/// </summary>
internal enum CodedLightInjector : byte
{
    CodedLightData = 0,
    CrcPreloadValue = 8,
    UseCrc = 9,
    Imi = 10,
    Ipi = 11,
    UseRandomData = 12,
    Enabled = 13,
    SymbolRate = 14,
    ModulationDepth = 16,
    AbsRel = 17,
    DataLength = 18,
    Crc = 19,
}
