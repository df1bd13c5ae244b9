// Stand-in for the Lightservice FeatureGenerics library: a feature's data as it is saved to and loaded
// from the program's files, and the framework's shared messages.
using System;
using System.Collections.Generic;
using System.Data;

namespace FeatureGenerics
{
    public class FeatureData
    {
        public FeatureData(string featureId, Int32? featureIdExtension, int featureVersion)
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
            ItemData = new Dictionary<string, FeatureItemData>();
        }

        public string FeatureId { get; private set; }
        public Int32? FeatureIdExtension { get; private set; }
        public int FeatureVersion { get; private set; }
        public Dictionary<string, FeatureItemData> ItemData { get; private set; }
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }
        public DataTable FeatureData { get; set; }
    }

    public static class FeatureGenericStrings
    {
        public const string DataHandler_Error_WhileLoadingFeatureValues = @"Error while loading the values of feature {0}.";
        public const string DataHandler_Error_FeatureDataIsInvalid = @"The data of feature {0} is invalid and can't be saved.";
    }
}
