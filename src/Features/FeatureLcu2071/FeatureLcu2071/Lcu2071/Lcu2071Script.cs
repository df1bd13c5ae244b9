/*
 * Base for the Lcu2071 device script: it creates the four single-column byte tables in the shared
 * FeatureData store and queues read and write actions under the scene values name. Subclasses
 * supply the device access through the two abstract hooks, which run when the queued actions
 * execute.
 */
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;
using System.Data;

abstract class Lcu2071Script : FeatureScript
{
    protected Lcu2071Script(ICommunicationManager commManager) : base(commManager)
    {
        {
            // Each table is keyed and named by its setting and has one byte column of the same
            // name, matching what the data handler looks up.
            var table = new DataTable(FeatureSet.Lcu2071.RedSceneSettings);
            table.Columns.Add(FeatureSet.Lcu2071.RedSceneSettings, typeof(byte));
            FeatureData.Add(FeatureSet.Lcu2071.RedSceneSettings, table);
        }
        {
            var table = new DataTable(FeatureSet.Lcu2071.PurpleSceneSettings);
            table.Columns.Add(FeatureSet.Lcu2071.PurpleSceneSettings, typeof(byte));
            FeatureData.Add(FeatureSet.Lcu2071.PurpleSceneSettings, table);
        }
        {
            var table = new DataTable(FeatureSet.Lcu2071.GreenSceneSettings);
            table.Columns.Add(FeatureSet.Lcu2071.GreenSceneSettings, typeof (byte));
            FeatureData.Add(FeatureSet.Lcu2071.GreenSceneSettings, table);
        }
        {
            var table = new DataTable(FeatureSet.Lcu2071.YellowSceneSettings);
            table.Columns.Add(FeatureSet.Lcu2071.YellowSceneSettings, typeof (byte));
            FeatureData.Add(FeatureSet.Lcu2071.YellowSceneSettings, table);
        }
    }

    internal void QueueRead(NetworkNode node)
    {
        {
            // Clearing the tables first makes the read's rows start at index 0, where the data
            // handler looks for them.
            DataTable feature = FeatureData[FeatureSet.Lcu2071.PurpleSceneSettings];
            feature.Clear();
        }

        {
            DataTable feature = FeatureData[FeatureSet.Lcu2071.RedSceneSettings];
            feature.Clear();
        }

        {
            DataTable feature = FeatureData[FeatureSet.Lcu2071.GreenSceneSettings];
            feature.Clear();
        }

        {
            DataTable feature = FeatureData[FeatureSet.Lcu2071.YellowSceneSettings];
            feature.Clear();
        }

        QueueAction(() => ReadSceneValuesFunction(node), FeatureSet.Lcu2071.SceneValues, ReadWriteStatus.RecWaiting, node);
    }

    protected abstract void ReadSceneValuesFunction(NetworkNode node);
    
    internal void QueueWrite(byte[] data, NetworkNode node)
    {
        // The lambda captures the data array, which is written when the queued action runs, tagged
        // as waiting to send.
        QueueAction(() => WriteSettingsBank(data, node), FeatureSet.Lcu2071.SceneValues, ReadWriteStatus.SendWaiting, node);
    }

    protected abstract void WriteSettingsBank(byte[] data, NetworkNode node);
}
