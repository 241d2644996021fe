/*
 * Base for per-feature scripts that reach a node's memory banks through an ICommunicationManager
 * and keep read results as named DataTables. QueueAction runs actions one after another on the
 * calling thread. A read hands the manager's message straight to its callback, where a subclass
 * can store it in FeatureData for GetData to return.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Talks to a device's memory banks for one feature and keeps what is read in FeatureData.
    /// </summary>
    public abstract class FeatureScript
    {
        #region Members

        private readonly ICommunicationManager commManager;

        /// <summary>
        /// Pending actions; only the outermost QueueAction call empties this queue.
        /// </summary>
        private readonly Queue<Action> actions = new Queue<Action>();

        /// <summary>
        /// True while a QueueAction call is emptying the queue, so nested calls only enqueue.
        /// </summary>
        private bool running;

        protected Dictionary<string, DataTable> FeatureData { get; private set; }

        #endregion

        #region Construction

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
            this.FeatureData = new Dictionary<string, DataTable>();
        }

        #endregion

        #region Public Methods

        public abstract List<ushort> UsedMemoryBanks();

        public DataTable GetData(string name)
        {
            // Throws KeyNotFoundException when no table is stored under the name.
            return this.FeatureData[name];
        }

        #endregion

        #region Queue

        /// <summary>
        /// Runs the actions in the order queued, synchronously; an action queued by a running one runs after it.
        /// </summary>
        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            this.actions.Enqueue(action);
            // A call made from inside a running action returns here, and the outer loop runs the
            // new action after the current one finishes.
            if (this.running)
            {
                return;
            }

            this.running = true;
            try
            {
                while (this.actions.Count > 0)
                {
                    this.actions.Dequeue()();
                }
            }
            finally
            {
                // If an action throws, the finally clears the remaining actions before the
                // exception propagates, so queued work is dropped and the next call starts with an
                // empty queue.
                this.actions.Clear();
                this.running = false;
            }
        }

        #endregion

        #region Memory Bank Access

        protected void ReadMemoryBank(ushort memoryBank, byte offset, byte length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            // The read runs synchronously, so the callback has finished before this method
            // returns.
            callback(this.commManager.ReadMemoryBank(node, memoryBank, offset, length));
        }

        protected void WriteMemoryBank(ushort memoryBank, byte offset, byte[] data, NetworkNode node)
        {
            this.commManager.WriteMemoryBank(node, memoryBank, offset, data);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            this.commManager.UnlockMemoryBank(node, memoryBank);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            this.commManager.LockMemoryBank(node, memoryBank);
        }

        #endregion
    }
}
