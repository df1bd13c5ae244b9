/*
 * Plugs the Lcu2071 feature into the host by handing out its parts: a device script for the
 * matching script id, a view model built from the fixed feature id and short name, and a data
 * handler wrapping that view model. The script and handler it produces then exchange four scene
 * setting values with the device.
 */
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureLcu2071
{
    public class FeatureLcu2071 : IFeaturePlugin
    {
        public string FeatureId
        {
            get { return FeatureSet.Lcu2071.FeatureId; }
        }

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null)
        {
            // Any other script id yields null instead of a script, so callers must check the
            // result.
            if (scriptId == FeatureSet.Lcu2071.ScriptId)
            {
                return new Lcu2071DeviceScript(commManager);
            }
            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null)
        {
            return new Lcu2071ViewModel(FeatureSet.Lcu2071.FeatureId, FeatureSet.Lcu2071.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties,
            FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel,
            IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new Lcu2071DataHandler(viewModel as Lcu2071ViewModel);
        }
    }
}
