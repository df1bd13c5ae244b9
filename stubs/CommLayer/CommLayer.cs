// Stand-in for the Lightservice CommLayer, CommLayerInterface and NetworkLayout libraries:
// the bus interface that the feature scripts talk through and the node they address.
namespace NetworkLayout
{
    public class NetworkNode
    {
    }
}

namespace CommLayer
{
    public enum ReadWriteStatus
    {
        RecWaiting,
        SendWaiting
    }

    public class Message
    {
        public Message(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }

    public class CommandEntry
    {
        public ushort MemoryBank { get; set; }
        public byte Command { get; set; }
        public byte[] Data { get; set; }
        public bool Flag { get; set; }
    }
}

namespace CommLayerInterface
{
    using CommLayer;
    using NetworkLayout;

    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte start, int length);
        void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte start, byte[] data);
        void UnlockMemoryBank(NetworkNode node, ushort memoryBank);
        void LockMemoryBank(NetworkNode node, ushort memoryBank);
        void WriteCommandEntry(NetworkNode node, CommandEntry entry);
    }
}
