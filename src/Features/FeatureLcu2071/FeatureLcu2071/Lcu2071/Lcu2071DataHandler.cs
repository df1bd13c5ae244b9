/*
 * Moves four scene setting values (red, purple, green and yellow) between the view model, saved
 * feature data and the device. File loading copies one byte per setting from single-row tables
 * into a clone of the model, and saving builds those tables back from the model. For device reads,
 * ReadConfiguration queues a read through the script. When the scene values arrive,
 * HandleFeatureDataReceived copies the first row of each table into the temporary model.
 * WriteConfiguration packs the four values two per byte and queues them for the script to write.
 */
using System;
using System.Data;
using Utility;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureLcu2071;

class Lcu2071DataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    /// <summary>
    /// Moves a value into the upper four bits of a byte; the device script splits read bytes with
    /// the same shift.
    /// </summary>
    private const int SECOND_NIBBLE_SHIFT = 4;

    /// <summary>
    /// Data is the live model and TempData the temporary one; both cast the base models, so they
    /// assume the view model holds Lcu2071ViewModelData.
    /// </summary>
    private Lcu2071ViewModelData Data
    {
        get { return (Lcu2071ViewModelData)Model; }
    }

    private Lcu2071ViewModelData TempData
    {
        get { return (Lcu2071ViewModelData)TempModel; }
    }

    public Lcu2071DataHandler(FeatureViewModel viewModel)
        : base(viewModel, FeatureSet.Lcu2071) { }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration)
    {
        // All four items must be present before anything is read. If any is missing, the error is
        // raised and null is returned without touching the model.
        if (!data.ItemData.ContainsKey(Utility.FeatureSet.Lcu2071.RedSceneSettings)
            || !data.ItemData.ContainsKey(Utility.FeatureSet.Lcu2071.PurpleSceneSettings)
            || !data.ItemData.ContainsKey(Utility.FeatureSet.Lcu2071.GreenSceneSettings)
            || !data.ItemData.ContainsKey(Utility.FeatureSet.Lcu2071.YellowSceneSettings))
        {
            var message = String.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            const string developerMessage = null;
            InvokeErrorMessage(message, developerMessage);
            return null;
        }

        // Values go into a clone, so the current model is unchanged and the caller receives the
        // updated copy.
        Lcu2071ViewModelData viewModel = (Lcu2071ViewModelData)Data.Clone();

        if (allowLoadingConfiguration)
        {
            viewModel.SuspendEvents();

            {
                // Each table must hold the value in row 0 under a column named after the item.
                // Unboxing with the byte cast throws if the stored object is of another numeric
                // type.
                FeatureItemData featureItem = data.ItemData[Utility.FeatureSet.Lcu2071.RedSceneSettings];
                viewModel.RedSceneSettings.Value = (byte)featureItem.FeatureData.Rows[0][Utility.FeatureSet.Lcu2071.RedSceneSettings];
            }
            {
                FeatureItemData featureItem = data.ItemData[Utility.FeatureSet.Lcu2071.PurpleSceneSettings];
                viewModel.PurpleSceneSettings.Value = (byte)featureItem.FeatureData.Rows[0][Utility.FeatureSet.Lcu2071.PurpleSceneSettings];
            }
            {
                FeatureItemData featureItem = data.ItemData[Utility.FeatureSet.Lcu2071.GreenSceneSettings];
                viewModel.GreenSceneSettings.Value = (byte)featureItem.FeatureData.Rows[0][Utility.FeatureSet.Lcu2071.GreenSceneSettings];
            }
            {
                FeatureItemData featureItem = data.ItemData[Utility.FeatureSet.Lcu2071.YellowSceneSettings];
                viewModel.YellowSceneSettings.Value = (byte)featureItem.FeatureData.Rows[0][Utility.FeatureSet.Lcu2071.YellowSceneSettings];
            }

            viewModel.ResumeEvents();
        }

        // Validation runs even when configuration loading is skipped, so a plain copy of the
        // current values is validated too.
        viewModel.Validate();

        return viewModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        var data = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // An invalid model raises the error and returns a FeatureData with no items. When
        // allowSaving is false, the result is also empty.
        if (!Data.IsValid)
        {
            var message = String.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            const string developerMessage = null;
            InvokeErrorMessage(message, developerMessage);
            return data;
        }

        if (allowSaving)
        {
            {
                // Each item is a one-row table whose table name, column name and item key are the
                // same name, the layout SetFeatureData reads back.
                var table = new DataTable(FeatureSet.Lcu2071.RedSceneSettings);
                table.Columns.Add(FeatureSet.Lcu2071.RedSceneSettings, typeof(byte));
                table.Rows.Add(Data.RedSceneSettings.Value);

                var featureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Lcu2071.RedSceneSettings,
                    FeatureData = table
                };

                data.ItemData.Add(featureItem.ItemName, featureItem);
            }
            {
                var table = new DataTable(FeatureSet.Lcu2071.PurpleSceneSettings);
                table.Columns.Add(FeatureSet.Lcu2071.PurpleSceneSettings, typeof(byte));
                table.Rows.Add(Data.PurpleSceneSettings.Value);

                var featureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Lcu2071.PurpleSceneSettings,
                    FeatureData = table
                };

                data.ItemData.Add(featureItem.ItemName, featureItem);
            }
            {
                var table = new DataTable(FeatureSet.Lcu2071.GreenSceneSettings);
                table.Columns.Add(FeatureSet.Lcu2071.GreenSceneSettings, typeof(byte));
                table.Rows.Add(Data.GreenSceneSettings.Value);

                var featureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Lcu2071.GreenSceneSettings,
                    FeatureData = table
                };

                data.ItemData.Add(featureItem.ItemName, featureItem);
            }
            {
                var table = new DataTable(FeatureSet.Lcu2071.YellowSceneSettings);
                table.Columns.Add(FeatureSet.Lcu2071.YellowSceneSettings, typeof(byte));
                table.Rows.Add(Data.YellowSceneSettings.Value);

                var featureItem = new FeatureItemData
                {
                    ItemName = FeatureSet.Lcu2071.YellowSceneSettings,
                    FeatureData = table
                };

                data.ItemData.Add(featureItem.ItemName, featureItem);
            }
        }
        return data;
    }

    public bool IsDataValidForSaving()
    {
        return (Model.IsValid);
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Only the scene values notification is handled. Row 0 of each table is the fresh value
        // because QueueRead clears the tables before queuing the read.
        if (featureName == FeatureSet.Lcu2071.SceneValues)
        {
            {
                DataTable data = Script.GetData(FeatureSet.Lcu2071.RedSceneSettings);
                TempData.RedSceneSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2071.RedSceneSettings);
            }
            {
                DataTable data = Script.GetData(FeatureSet.Lcu2071.PurpleSceneSettings);
                TempData.PurpleSceneSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2071.PurpleSceneSettings);
            }
            {
                DataTable data = Script.GetData(FeatureSet.Lcu2071.YellowSceneSettings);
                TempData.YellowSceneSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2071.YellowSceneSettings);
            }
            {
                DataTable data = Script.GetData(FeatureSet.Lcu2071.GreenSceneSettings);
                TempData.GreenSceneSettings.Value = data.Rows[0].Field<byte>(FeatureSet.Lcu2071.GreenSceneSettings);
            }
        }
    }

    public override void ReadConfiguration()
    {
        // The cast assumes Script is an Lcu2071Script, such as the Lcu2071DeviceScript the plugin
        // creates.
        var lcu2071Script = (Lcu2071Script)Script;
        ExecuteReadWriteFunction(() => lcu2071Script.QueueRead(ReadNode), FeatureSet.Lcu2071.SceneValues);
    }

    public override void WriteConfiguration()
    {
        var lcu2071Script = (Lcu2071Script)Script;

        // Two values share each byte: purple in the high nibble and red in the low nibble of the
        // first, yellow high and green low in the second. For example, purple 5 and red 3 give 5
        // << 4 | 3 = 0x53. Each value must be in the range 0–15 for the device script's mask and
        // shift to return it unchanged.
        var data = new[]
        {
            (byte)(Data.PurpleSceneSettings.Value << SECOND_NIBBLE_SHIFT | Data.RedSceneSettings.Value),
            (byte)(Data.YellowSceneSettings.Value << SECOND_NIBBLE_SHIFT | Data.GreenSceneSettings.Value)
        };

        ExecuteReadWriteFunction(() => lcu2071Script.QueueWrite(data, WriteNode), FeatureSet.Lcu2071.SceneValues);
    }
}
