/*
 * Carries the raw bytes that a memory-bank read returns.
 */
namespace CommLayerInterface
{
    public class CommunicationMessage
    {
        public byte[] Data { get; set; }
    }
}
