/*
 * Implements the script's device read and write against the feature memory bank. A read fetches
 * two bytes from the settings offset and splits each byte into two scene values by nibble. A write
 * unlocks the bank, writes the packed bytes and sends a store command through the controls command
 * entry bank, then locks the bank again.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

class Lcu2071DeviceScript : Lcu2071Script
{
    private const ushort FEATURE_MB = 0x6446;
    private const byte PBU_SETTINGS_START = 0x04;

    // Lcu

    private const ushort CONTROLS_COMMAND_ENTRY_MB = 0x643D;
    private const byte PBU_2071_SETTINGS_CMD = 0x76;

    private const int STORE_PBU_SETTINGS_PARAM = 1;

    private const int FIRST_NIBBLE_MASK = 0x0F;
    private const int SECOND_NIBBLE_SHIFT = 0x04;

    public Lcu2071DeviceScript(ICommunicationManager commManager) : base(commManager) { }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> { FEATURE_MB };
    }

    protected override void ReadSceneValuesFunction(NetworkNode node)
    {
        ReadMemoryBank(FEATURE_MB, PBU_SETTINGS_START, 2, message =>
        {
            // Byte 0 holds red in its low nibble and purple in its high one; byte 1 holds green
            // low and yellow high. For example, 0x53 gives red 3 (0x53 & 0x0F) and purple 5 (0x53
            // >> 4).
            FeatureData[FeatureSet.Lcu2071.RedSceneSettings].Rows.Add(message.Data[0] & FIRST_NIBBLE_MASK);
            FeatureData[FeatureSet.Lcu2071.PurpleSceneSettings].Rows.Add(message.Data[0] >> SECOND_NIBBLE_SHIFT);

            FeatureData[FeatureSet.Lcu2071.GreenSceneSettings].Rows.Add(message.Data[1] & FIRST_NIBBLE_MASK);
            FeatureData[FeatureSet.Lcu2071.YellowSceneSettings].Rows.Add(message.Data[1] >> SECOND_NIBBLE_SHIFT);
        }, node);
    }

    protected override void WriteSettingsBank(byte[] data, NetworkNode node)
    {
        UnlockMemoryBank(FEATURE_MB, node);

        WriteMemoryBank(FEATURE_MB, PBU_SETTINGS_START, data, node);

        byte[] commandEntryData = { STORE_PBU_SETTINGS_PARAM };
        WriteCommandEntry(CONTROLS_COMMAND_ENTRY_MB, PBU_2071_SETTINGS_CMD, commandEntryData, node, true);

        LockMemoryBank(FEATURE_MB, node);
    }
}
