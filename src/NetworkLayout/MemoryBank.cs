/*
 * Named memory bank numbers; the coded light injector uses bank 204.
 */
namespace NetworkLayout
{
    public enum MemoryBank : ushort
    {
        CodedLightInjector = 204,
    }
}
