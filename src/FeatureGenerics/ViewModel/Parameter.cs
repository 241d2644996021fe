/*
 * The base Parameter holds a value's name, label, unit and change event, and Parameter<T> stores a
 * typed value with an optional minimum and maximum. Setting Value raises ValueChanged only when
 * the new value differs under the type's default equality. IsValid checks a bound only once that
 * bound has been set. ObjectValue gives untyped access and casts on set.
 */
using System;
using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// One value of a feature, with its label, unit and the range it must lie in.
    /// </summary>
    public abstract class Parameter
    {
        #region Construction

        protected Parameter(string name, string label)
        {
            this.Name = name;
            this.Label = label;
        }

        #endregion

        #region Members

        public event EventHandler ValueChanged;

        public string Name { get; private set; }

        public string Label { get; private set; }

        public string Unit { get; set; }

        public abstract object ObjectValue { get; set; }

        public abstract bool IsValid { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Copies the value and the range of another parameter of the same type.
        /// </summary>
        public abstract void Copy(Parameter other);

        protected void InvokeValueChanged()
        {
            EventHandler handler = this.ValueChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion
    }

    public class Parameter<T> : Parameter
    {
        #region Members

        private T value;

        private T min;

        private T max;

        /// <summary>
        /// Set only by the Min setter; until then min holds default(T) and IsValid ignores it. The
        /// flag for Max works the same way.
        /// </summary>
        private bool hasMin;

        private bool hasMax;

        #endregion

        #region Construction

        public Parameter(string name, string label)
            : base(name, label)
        {
        }

        #endregion

        #region Properties

        public T Value
        {
            get { return this.value; }
            set
            {
                // Setting an equal value does nothing, so writing the same value twice raises
                // ValueChanged at most once.
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                {
                    return;
                }

                this.value = value;
                base.InvokeValueChanged();
            }
        }

        public T Min
        {
            get { return this.min; }
            set
            {
                this.min = value;
                this.hasMin = true;
            }
        }

        public T Max
        {
            get { return this.max; }
            set
            {
                this.max = value;
                this.hasMax = true;
            }
        }

        public override object ObjectValue
        {
            get { return this.Value; }
            // The cast throws InvalidCastException when the object is not a T, for example a boxed
            // int given to a Parameter<byte>.
            set { this.Value = (T)value; }
        }

        public override bool IsValid
        {
            get
            {
                // With Min 1 and Max 255 on a byte, a value of 0 fails the first test and 10
                // passes both; with no bounds set, every value is valid.
                return (!this.hasMin || Comparer<T>.Default.Compare(this.value, this.min) >= 0) &&
                       (!this.hasMax || Comparer<T>.Default.Compare(this.value, this.max) <= 0);
            }
        }

        #endregion

        #region Copy

        public override void Copy(Parameter other)
        {
            Parameter<T> parameter = (Parameter<T>)other;
            this.min = parameter.min;
            this.max = parameter.max;
            this.hasMin = parameter.hasMin;
            this.hasMax = parameter.hasMax;
            // The range and its flags are copied before the value, and the value goes through the
            // Value setter, so ValueChanged fires only if the value changed; the cast above throws
            // when other is not a Parameter<T>.
            this.Value = parameter.Value;
        }

        #endregion
    }
}
