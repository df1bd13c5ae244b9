// Stand-in for the Lightservice FeatureGenerics and DeviceLayerInterface libraries: the interface by
// which the program loads a feature plug-in, and the types that appear only in its signatures.
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}

namespace FeatureGenerics
{
    public interface IFeatures
    {
    }

    public class PrivilegesData
    {
    }
}

namespace FeatureGenerics.Interfaces
{
    public interface IFeaturePlugin
    {
        string FeatureId { get; }
        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);
        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null);
        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);
        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null);
    }
}
