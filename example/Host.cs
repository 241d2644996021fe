using System;
using System.Globalization;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Stubs;
using Utility;

namespace Example
{
    /// <summary>
    /// The host's part: creates the plug-in's view model, data handler and script on the driver, and joins them.
    /// </summary>
    public class Host
    {
        #region Construction

        public Host(LedDriverStandIn driver, Action<string> reportError)
        {
            // One node serves as both the read and the write node, so reads see what writes
            // stored.
            NetworkNode node = new NetworkNode();
            this.Plugin = new FeatureCodedLightInjector.FeatureCodedLightInjector();
            this.Model = this.Plugin.GetViewModel(2);
            // The driver is passed as the communication manager, so the script's memory-bank calls
            // go to it.
            this.Script = this.Plugin.GetScript(Script_Names.CodedLightInjector, driver);
            this.Handler = this.Plugin.GetDataHandler(this.Model);
            this.Handler.Script = this.Script;
            this.Handler.ReadNode = node;
            this.Handler.WriteNode = node;
            // The stack trace is dropped; only the message reaches reportError.
            this.Handler.ErrorMessage += (message, stackTrace) => reportError(message);
        }

        #endregion

        #region Members

        public FeatureCodedLightInjector.FeatureCodedLightInjector Plugin { get; private set; }

        public FeatureViewModel Model { get; private set; }

        public FeatureScript Script { get; private set; }

        public FeatureDataHandlerBase Handler { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Applies Item=Value to the view model: Enabled for the enable flag, otherwise the parameter of that item name.
        /// </summary>
        public void Apply(string argument)
        {
            // With a count of 2, any further '=' stays in the value; an argument without '=' gives
            // one part, and parts[1] then throws.
            string[] parts = argument.Split('=', 2);
            if (parts[0] == FeatureSet.CodedLightInjector.Enabled)
            {
                this.Model.FeatureEnabled = bool.Parse(parts[1]);
                return;
            }

            Parameter parameter = this.Model.Parameters[parts[0]];
            // The current value fixes the target type, so a null ObjectValue throws; the invariant
            // culture keeps parsing the same on every machine.
            parameter.ObjectValue = Convert.ChangeType(parts[1], parameter.ObjectValue.GetType(), CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
