// Stand-in for the Lightservice FeatureGenerics library: the base of a feature's device script. It
// queues the feature's reads and writes and sends its memory-bank calls through the ICommunicationManager.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        private class QueuedAction
        {
            public Action Action;
            public string FeatureName;
            public ReadWriteStatus Status;
        }

        private readonly ICommunicationManager commManager;
        private readonly Queue<QueuedAction> queue = new Queue<QueuedAction>();

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
            FeatureData = new Dictionary<string, DataTable>();
        }

        public Dictionary<string, DataTable> FeatureData { get; private set; }

        public DataTable GetData(string name)
        {
            return FeatureData[name];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            queue.Enqueue(new QueuedAction { Action = action, FeatureName = featureName, Status = status });
        }

        internal void RunQueuedActions(Action<string> readFinished)
        {
            while (queue.Count > 0)
            {
                var queued = queue.Dequeue();
                queued.Action();
                if (queued.Status == ReadWriteStatus.RecWaiting)
                    readFinished(queued.FeatureName);
            }
        }

        protected void ReadMemoryBank(ushort memoryBank, byte start, int length, Action<Message> callback, NetworkNode node)
        {
            callback(new Message(commManager.ReadMemoryBank(node, memoryBank, start, length)));
        }

        protected void WriteMemoryBank(ushort memoryBank, byte start, byte[] data, NetworkNode node)
        {
            commManager.WriteMemoryBank(node, memoryBank, start, data);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.UnlockMemoryBank(node, memoryBank);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.LockMemoryBank(node, memoryBank);
        }

        protected void WriteCommandEntry(ushort memoryBank, byte command, byte[] data, NetworkNode node, bool flag)
        {
            commManager.WriteCommandEntry(node, new CommandEntry { MemoryBank = memoryBank, Command = command, Data = data, Flag = flag });
        }
    }
}
