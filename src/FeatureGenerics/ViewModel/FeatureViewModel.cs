using System;
using System.Collections.Generic;
using System.Linq;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// The values of one feature as the host shows and edits them: the enable flag and the parameters.
    /// </summary>
    public abstract class FeatureViewModel
    {
        #region Construction

        protected FeatureViewModel(string featureId, string readableName, int featureVersion, int? featureIdExtension)
        {
            this.FeatureId = featureId;
            this.ReadableName = readableName;
            this.FeatureVersion = featureVersion;
            this.FeatureIdExtension = featureIdExtension;
        }

        #endregion

        #region Members

        /// <summary>
        /// Raised when the model changes; the flag tells whether one of its values was edited (false for a Copy).
        /// </summary>
        public event Action<bool> ViewModelChanged;

        public string FeatureId { get; private set; }

        public string ReadableName { get; private set; }

        public int FeatureVersion { get; private set; }

        public int? FeatureIdExtension { get; private set; }

        public Dictionary<string, Parameter> Parameters { get; protected set; }

        public bool FeatureEnabled { get; set; }

        public virtual bool HasEnabled
        {
            get { return true; }
        }

        public bool IsValid
        {
            get { return this.Validate(); }
        }

        #endregion

        #region Abstract Methods

        public abstract void InitializeParameterDictionary();

        public abstract object Clone();

        public abstract bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable, bool compareConfiguration);

        #endregion

        #region Methods

        /// <summary>
        /// Tells whether every parameter lies within its range.
        /// </summary>
        public bool Validate()
        {
            return this.Parameters.Values.All(parameter => parameter.IsValid);
        }

        /// <summary>
        /// Copies the enable flag and each parameter's value and range from another model of the feature.
        /// </summary>
        public virtual void Copy(FeatureViewModel model)
        {
            this.FeatureEnabled = model.FeatureEnabled;
            foreach (KeyValuePair<string, Parameter> pair in this.Parameters)
            {
                pair.Value.Copy(model.Parameters[pair.Key]);
            }
        }

        public bool EqualsWithParams(FeatureViewModel other, bool compareEnable, bool compareConfiguration)
        {
            if (compareEnable && this.FeatureEnabled != other.FeatureEnabled)
            {
                return false;
            }

            return !compareConfiguration ||
                   this.Parameters.All(pair => Equals(pair.Value.ObjectValue, other.Parameters[pair.Key].ObjectValue));
        }

        public void InvokeViewModelChanged(bool valueEdited)
        {
            Action<bool> handler = this.ViewModelChanged;
            if (handler != null)
            {
                handler(valueEdited);
            }
        }

        protected void SubscribeEvents()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.ValueChanged += this.OnParameterValueChanged;
            }
        }

        protected void UnsubscribeEvents()
        {
            foreach (Parameter parameter in this.Parameters.Values)
            {
                parameter.ValueChanged -= this.OnParameterValueChanged;
            }
        }

        private void OnParameterValueChanged(object sender, EventArgs e)
        {
            this.InvokeViewModelChanged(true);
        }

        #endregion
    }
}
