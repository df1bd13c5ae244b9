/*
 * Defines four byte parameters, one per scene colour, stored in a dictionary keyed by
 * FeatureSet.Lcu2071 names and read back through typed getters. Construction builds that
 * dictionary and then sets each parameter's range and starting value from
 * Lcu2071ViewModelDefaults. Cloning builds a fresh dictionary and copies the source's values into
 * it. Copy and device comparison accept only another Lcu2071ViewModelData.
 */
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;
using System.Linq;
using System;

namespace FeatureLcu2071
{
    public class Lcu2071ViewModelData : FeatureViewModel
    {
        #region Properties
        /// <summary>
        /// Each getter casts the entry built in InitializeParameterDictionary, and the cast holds
        /// because every entry built there is a Parameter&lt;byte&gt;.
        /// </summary>
        public Parameter<byte> RedSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.RedSceneSettings]; }
        }
        public Parameter<byte> PurpleSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.PurpleSceneSettings]; }
        }
        public Parameter<byte> GreenSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.GreenSceneSettings]; }
        }
        public Parameter<byte> YellowSceneSettings
        {
            get { return (Parameter<byte>)Parameters[FeatureSet.Lcu2071.YellowSceneSettings]; }
        }
        #endregion

        #region Constructor
        public Lcu2071ViewModelData(string featureId, string readableName, int featureVersion = 1, Int32? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) {
            // This must run first, because the getters used by InitializeDataContainers look up
            // their entries in Parameters.
            this.InitializeParameterDictionary();

            this.InitializeDataContainers();
        }
        /// <summary>
        /// Builds new Parameter objects before copying, then calls FeatureViewModel.Copy directly,
        /// which skips this class's type check, its change notification and
        /// InitializeDataContainers.
        /// </summary>
        private Lcu2071ViewModelData(Lcu2071ViewModelData model) : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            this.InitializeParameterDictionary();

            base.Copy(model);
        }
        /// <summary>
        /// Always yields an Lcu2071ViewModelData, even when called on an Lcu2071ViewModel, so the
        /// clone never runs SubscribeEvents.
        /// </summary>
        public override object Clone() {
            return new Lcu2071ViewModelData(this);
        }
        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            // Null or any other type counts as unequal; otherwise both flags pass straight to
            // EqualsWithParams.
            var otherModel = other as Lcu2071ViewModelData;
            if (otherModel == null)
                return false;

            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }
        public override void Copy(FeatureViewModel model) {
            var modelLcu = model as Lcu2071ViewModelData;
            // The check runs before base.Copy, so a model of the wrong type changes nothing here.
            if (modelLcu == null) throw new ArgumentException(@"Wrong type of featureViewModel");

            base.Copy(model);

            this.InvokeViewModelChanged(true);
        }

        #endregion

        public sealed override void InitializeParameterDictionary() {
            Parameters = new Dictionary<string, Parameter>
            {
                { FeatureSet.Lcu2071.RedSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.RedSceneSettings, Strings.RedSceneSettingsLabel) },
                { FeatureSet.Lcu2071.PurpleSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.PurpleSceneSettings, Strings.PurpleSceneSettingsLabel) },
                { FeatureSet.Lcu2071.GreenSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.GreenSceneSettings, Strings.GreenSceneSettingsLabel) },
                { FeatureSet.Lcu2071.YellowSceneSettings, new Parameter<byte>(FeatureSet.Lcu2071.YellowSceneSettings, Strings.YellowSceneSettingsLabel) },
            };
        }
        private void InitializeDataContainers() {
            this.HasEnabled = true;

            // Min and Max come from the keys, giving 0x00 and 0x0F. The same three steps repeat
            // for each colour, and each read of SceneSettings builds a new dictionary.
            this.RedSceneSettings.Min = Lcu2071ViewModelDefaults.SceneSettings.Keys.Min();
            this.RedSceneSettings.Max = Lcu2071ViewModelDefaults.SceneSettings.Keys.Max();
            // First() takes the first key the dictionary enumerates, not the smallest, so
            // reordering the literal can change the starting value.
            this.RedSceneSettings.Value = Lcu2071ViewModelDefaults.SceneSettings.Keys.First();

            this.PurpleSceneSettings.Min = Lcu2071ViewModelDefaults.SceneSettings.Keys.Min();
            this.PurpleSceneSettings.Max = Lcu2071ViewModelDefaults.SceneSettings.Keys.Max();
            this.PurpleSceneSettings.Value = Lcu2071ViewModelDefaults.SceneSettings.Keys.First();

            this.GreenSceneSettings.Min = Lcu2071ViewModelDefaults.SceneSettings.Keys.Min();
            this.GreenSceneSettings.Max = Lcu2071ViewModelDefaults.SceneSettings.Keys.Max();
            this.GreenSceneSettings.Value = Lcu2071ViewModelDefaults.SceneSettings.Keys.First();

            this.YellowSceneSettings.Min = Lcu2071ViewModelDefaults.SceneSettings.Keys.Min();
            this.YellowSceneSettings.Max = Lcu2071ViewModelDefaults.SceneSettings.Keys.Max();
            this.YellowSceneSettings.Value = Lcu2071ViewModelDefaults.SceneSettings.Keys.First();
        }

        }
}
