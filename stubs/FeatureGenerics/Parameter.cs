// Stand-in for the Lightservice FeatureGenerics library: one setting of a feature's view model.
using System;
using System.Collections.Generic;

namespace FeatureGenerics.ViewModel
{
    public abstract class Parameter
    {
        protected Parameter(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public string Name { get; private set; }
        public string Label { get; private set; }

        public abstract bool IsValid { get; }

        public event EventHandler ValueChanged;

        protected void InvokeValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public abstract void Copy(Parameter other);

        public abstract bool EqualsValue(Parameter other);
    }

    public class Parameter<T> : Parameter where T : IComparable<T>
    {
        private T value;

        public Parameter(string name, string label) : base(name, label) { }

        public T Min { get; set; }
        public T Max { get; set; }

        public T Value
        {
            get { return value; }
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value))
                    return;
                this.value = value;
                InvokeValueChanged();
            }
        }

        public override bool IsValid
        {
            get { return Min.CompareTo(Value) <= 0 && Value.CompareTo(Max) <= 0; }
        }

        public override void Copy(Parameter other)
        {
            var parameter = (Parameter<T>)other;
            Min = parameter.Min;
            Max = parameter.Max;
            Value = parameter.Value;
        }

        public override bool EqualsValue(Parameter other)
        {
            var parameter = other as Parameter<T>;
            return parameter != null && EqualityComparer<T>.Default.Equals(Value, parameter.Value);
        }
    }
}
