/*
 * Exposes the coded light injector feature to the generic feature framework, creating its settings
 * script, view model and data handler on request. The data handler wraps whichever view model the
 * caller passes, and initialising a view model from device properties does no work.
 */
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using Utility;
using DeviceLayerInterface;
using NetworkLayout;

namespace FeatureCodedLightInjector
{
    public class FeatureCodedLightInjector : IFeaturePlugin
    {
        public string FeatureId { get { return FeatureSet.CodedLightInjector.FeatureId; } }


        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            switch (scriptId)
            {
                case Script_Names.CodedLightInjector:
                    return new CodedLightInjectorSettings(commManager);
                default:
                    // Any other script id yields null, so callers must check the result.
                    return null;
            }
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null,
            string readableName = null, object specialParametersObject = null)
        {
            // The id and name arguments are not used; both come from the FeatureSet entry and only
            // the version is forwarded.
            return new CodedLightInjectorViewModel(FeatureSet.CodedLightInjector.FeatureId,
                FeatureSet.CodedLightInjector.ShortName, featureVersion, null);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
            return;
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            return new CodedLightInjectorDataHandler(viewModel);
        }
    }
}
