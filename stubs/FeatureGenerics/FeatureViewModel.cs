// Stand-in for the Lightservice FeatureGenerics library: the base of every feature's view model.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    public abstract class FeatureViewModel
    {
        private bool eventsSuspended;
        private bool changedWhileSuspended;

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, Int32? featureIdExtension)
        {
            FeatureId = featureId;
            ReadableName = readableName;
            FeatureVersion = featureVersion;
            FeatureIdExtension = featureIdExtension;
            IsValid = true;
        }

        public string FeatureId { get; private set; }
        public string ReadableName { get; private set; }
        public int FeatureVersion { get; private set; }
        public Int32? FeatureIdExtension { get; private set; }
        public Dictionary<string, Parameter> Parameters { get; protected set; }
        public bool HasEnabled { get; protected set; }
        public bool IsValid { get; private set; }

        public event EventHandler ViewModelChanged;

        public abstract void InitializeParameterDictionary();
        public abstract object Clone();
        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        public virtual void Copy(FeatureViewModel model)
        {
            foreach (var parameter in Parameters)
            {
                parameter.Value.Copy(model.Parameters[parameter.Key]);
            }
            Validate();
        }

        protected bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            return !compareConfiguration || Parameters.All(parameter => parameter.Value.EqualsValue(other.Parameters[parameter.Key]));
        }

        public void Validate()
        {
            IsValid = Parameters.Values.All(parameter => parameter.IsValid);
        }

        protected void InvokeViewModelChanged(bool validate)
        {
            if (validate)
                Validate();

            if (eventsSuspended)
                changedWhileSuspended = true;
            else
                ViewModelChanged?.Invoke(this, EventArgs.Empty);
        }

        private void OnParameterValueChanged(object sender, EventArgs e)
        {
            InvokeViewModelChanged(true);
        }

        public void SubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged += OnParameterValueChanged;
            }
        }

        public void UnsubscribeEvents()
        {
            foreach (var parameter in Parameters.Values)
            {
                parameter.ValueChanged -= OnParameterValueChanged;
            }
        }

        public void SuspendEvents()
        {
            eventsSuspended = true;
        }

        public void ResumeEvents()
        {
            eventsSuspended = false;
            if (changedWhileSuspended)
            {
                changedWhileSuspended = false;
                InvokeViewModelChanged(false);
            }
        }
    }
}
