// Stand-in for the LCU 2071 units on the bus: one simulated memory per NetworkNode. Memory banks
// start locked, a write to a locked bank is refused, and the command entries a unit got are kept.
using System;
using System.Collections.Generic;
using CommLayerInterface;
using NetworkLayout;

namespace CommLayer
{
    public class SimulatedLcu2071Bus : ICommunicationManager
    {
        private const int MEMORY_BANK_SIZE = 256;

        private class Unit
        {
            public readonly Dictionary<ushort, byte[]> MemoryBanks = new Dictionary<ushort, byte[]>();
            public readonly HashSet<ushort> UnlockedBanks = new HashSet<ushort>();
            public readonly List<CommandEntry> CommandEntries = new List<CommandEntry>();

            public byte[] Bank(ushort memoryBank)
            {
                if (!MemoryBanks.ContainsKey(memoryBank))
                    MemoryBanks[memoryBank] = new byte[MEMORY_BANK_SIZE];
                return MemoryBanks[memoryBank];
            }
        }

        private readonly Dictionary<NetworkNode, Unit> units = new Dictionary<NetworkNode, Unit>();

        private Unit GetUnit(NetworkNode node)
        {
            if (!units.ContainsKey(node))
                units[node] = new Unit();
            return units[node];
        }

        public void SetMemory(NetworkNode node, ushort memoryBank, byte start, params byte[] data)
        {
            Array.Copy(data, 0, GetUnit(node).Bank(memoryBank), start, data.Length);
        }

        public bool IsLocked(NetworkNode node, ushort memoryBank)
        {
            return !GetUnit(node).UnlockedBanks.Contains(memoryBank);
        }

        public List<CommandEntry> GetCommandEntries(NetworkNode node)
        {
            return GetUnit(node).CommandEntries;
        }

        public byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte start, int length)
        {
            var data = new byte[length];
            Array.Copy(GetUnit(node).Bank(memoryBank), start, data, 0, length);
            return data;
        }

        public void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte start, byte[] data)
        {
            if (IsLocked(node, memoryBank))
                throw new InvalidOperationException(String.Format(@"Memory bank 0x{0:X4} is locked", memoryBank));
            SetMemory(node, memoryBank, start, data);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            GetUnit(node).UnlockedBanks.Add(memoryBank);
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            GetUnit(node).UnlockedBanks.Remove(memoryBank);
        }

        public void WriteCommandEntry(NetworkNode node, CommandEntry entry)
        {
            GetUnit(node).CommandEntries.Add(entry);
        }
    }
}
