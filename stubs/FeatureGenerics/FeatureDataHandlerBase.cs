// Stand-in for the Lightservice FeatureGenerics library: the base of a feature's data handler, which
// joins the view model to the device script, and the interface for saving to and loading from files.
using System;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.DataHandler
{
    public class ErrorMessageEventArgs : EventArgs
    {
        public string Message { get; set; }
        public string DeveloperMessage { get; set; }
    }

    public abstract class FeatureDataHandlerBase
    {
        protected FeatureDataHandlerBase(FeatureViewModel viewModel, FeatureNames featureNames)
        {
            Model = viewModel;
            TempModel = (FeatureViewModel)viewModel.Clone();
            FeatureId = featureNames.FeatureId;
        }

        public FeatureViewModel Model { get; private set; }
        public FeatureViewModel TempModel { get; private set; }
        public string FeatureId { get; private set; }
        public FeatureScript Script { get; set; }
        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }

        public event EventHandler<ErrorMessageEventArgs> ErrorMessage;

        protected void InvokeErrorMessage(string message, string developerMessage)
        {
            ErrorMessage?.Invoke(this, new ErrorMessageEventArgs { Message = message, DeveloperMessage = developerMessage });
        }

        public abstract void HandleFeatureDataReceived(string featureName);
        public abstract void ReadConfiguration();
        public abstract void WriteConfiguration();

        protected void ExecuteReadWriteFunction(Action action, string featureName)
        {
            action();
            Script.RunQueuedActions(HandleFeatureDataReceived);
        }
    }

    public interface IFileDataHandler
    {
        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);
        FeatureData GetFeatureData(bool allowSaving);
        bool IsDataValidForSaving();
    }
}
