/*
 * Marks whether a queued script action reads (Get) or writes (Set).
 */
namespace FeatureGenerics.Scripts
{
    public enum ReadWriteStatus
    {
        Get,
        Set,
    }
}
