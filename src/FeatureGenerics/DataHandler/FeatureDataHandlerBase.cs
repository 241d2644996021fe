using System;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Reads a feature from the device into TempModel and writes Model to it, through the Script that the host sets.
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        #region Construction

        protected FeatureDataHandlerBase(FeatureViewModel viewModel, IFeatures feature)
        {
            this.Model = viewModel;
            this.TempModel = (FeatureViewModel)viewModel.Clone();
            this.FeatureId = feature.FeatureId;
        }

        #endregion

        #region Members

        /// <summary>
        /// Raised with a message and its stack trace (or null) when a job of the handler fails.
        /// </summary>
        public event Action<string, string> ErrorMessage;

        public FeatureViewModel Model { get; private set; }

        public FeatureViewModel TempModel { get; private set; }

        public string FeatureId { get; private set; }

        public FeatureScript Script { get; set; }

        public NetworkNode ReadNode { get; set; }

        public NetworkNode WriteNode { get; set; }

        #endregion

        #region Abstract Methods

        public abstract void ReadEnabled();

        public abstract void ReadConfiguration();

        public abstract void WriteEnabled();

        public abstract void WriteConfiguration();

        public abstract void HandleFeatureDataReceived(string featureName);

        #endregion

        #region Protected Methods

        /// <summary>
        /// Runs a read or write; what a read brings for the item is handed to HandleFeatureDataReceived.
        /// </summary>
        protected void ExecuteReadWriteFunction(Action action, string featureName)
        {
            try
            {
                action();
                if (this.Script.GetData(featureName).Rows.Count > 0)
                {
                    this.HandleFeatureDataReceived(featureName);
                }
            }
            catch (Exception exception)
            {
                this.InvokeErrorMessage(exception.Message, exception.StackTrace);
            }
        }

        protected void InvokeErrorMessage(string message, string stackTrace)
        {
            Action<string, string> handler = this.ErrorMessage;
            if (handler != null)
            {
                handler(message, stackTrace);
            }
        }

        #endregion
    }
}
