/*
 * Keeps event subscriptions attached after construction and suspends them while another model's
 * values are copied in.
 */
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureCodedLightInjector
{
    public sealed class CodedLightInjectorViewModel : CodedLightInjectorViewModelData
    {
        #region Construction

        public CodedLightInjectorViewModel(string featureId, string readableName,
            int featureVersion = 2,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        #endregion Construction

        #region Copy

        public override void Copy(FeatureViewModel model)
        {
            // Detaching first keeps the base copy from firing handlers mid-update; a single change
            // notification follows.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }

        #endregion Copy
    }
}
