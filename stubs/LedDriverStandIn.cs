// A plain stand-in for the LED driver, which is a device and is not rebuilt here: it answers the memory-bank
// calls of ICommunicationManager from banks of bytes that it holds in memory (zeros at first). A read returns
// the bytes stored, a write stores them, and a write to a bank that is not unlocked is refused.
using System;
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace Stubs
{
    public class LedDriverStandIn : ICommunicationManager
    {
        #region Members

        public const int BankSize = 32;

        private readonly Dictionary<ushort, byte[]> memoryBanks = new Dictionary<ushort, byte[]>();

        private readonly HashSet<ushort> unlockedBanks = new HashSet<ushort>();

        #endregion

        #region ICommunicationManager

        public CommunicationMessage ReadMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte length)
        {
            byte[] data = new byte[length];
            Array.Copy(this.GetBank(memoryBank), offset, data, 0, length);
            return new CommunicationMessage { Data = data };
        }

        public void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte[] data)
        {
            if (!this.unlockedBanks.Contains(memoryBank))
            {
                throw new InvalidOperationException(String.Format("Memory bank {0} is locked.", memoryBank));
            }

            Array.Copy(data, 0, this.GetBank(memoryBank), offset, data.Length);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            this.unlockedBanks.Add(memoryBank);
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            this.unlockedBanks.Remove(memoryBank);
        }

        #endregion

        #region Inspection

        /// <summary>
        /// A copy of the bytes that a memory bank holds.
        /// </summary>
        public byte[] GetMemoryBank(ushort memoryBank)
        {
            return (byte[])this.GetBank(memoryBank).Clone();
        }

        private byte[] GetBank(ushort memoryBank)
        {
            byte[] bank;
            if (!this.memoryBanks.TryGetValue(memoryBank, out bank))
            {
                bank = new byte[BankSize];
                this.memoryBanks.Add(memoryBank, bank);
            }

            return bank;
        }

        #endregion
    }
}
