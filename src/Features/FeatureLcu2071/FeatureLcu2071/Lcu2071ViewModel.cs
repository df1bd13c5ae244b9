/*
 * Wraps the parameter model with event subscription: events are subscribed on construction and
 * detached around Copy, so values are overwritten without them.
 */
using System;

namespace FeatureLcu2071
{
    public sealed class Lcu2071ViewModel : Lcu2071ViewModelData
    {
        #region Constructor
        public Lcu2071ViewModel(string featureId, string readableName, int featureVersion = 1, Int32? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension) {
            this.SubscribeEvents();
        }
        #endregion
        #region ------- Methods -------
        public override void Copy(FeatureGenerics.ViewModel.FeatureViewModel model) {
            // base.Copy also raises InvokeViewModelChanged(true) while events are detached, so
            // this class raises it a second time after reattaching them.
            this.UnsubscribeEvents();

            base.Copy(model);

            this.SubscribeEvents();

            this.InvokeViewModelChanged(true);
        }
        #endregion
    }
}
