/*
 * Contract for reading, writing, unlocking and locking a device's memory banks on a network node;
 * a read returns its bytes in a CommunicationMessage.
 */
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    public interface ICommunicationManager
    {
        CommunicationMessage ReadMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte length);

        void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte[] data);

        void UnlockMemoryBank(NetworkNode node, ushort memoryBank);

        void LockMemoryBank(NetworkNode node, ushort memoryBank);
    }
}
