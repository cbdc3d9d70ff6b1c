/*
 * Provides one shared options object through Current and a PropertyChanged event that
 * OnPropertyChanged raises with a property name. Nested attributes attach a numeric range, a step
 * size, a sort priority or a display name to option members. Each attribute only stores its
 * constructor arguments in readonly fields for code that reflects over those members.
 */
using System;
using System.ComponentModel;
using SRF;

namespace SRDebugger
{
    /// <summary>
    ///     Base class for an options container. Raises PropertyChanged to allow for responsive options.
    /// </summary>
    public class SROptions
    {
        /// <summary>
        /// Properties only; min is the first constructor argument and max the second.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class NumberRangeAttribute : Attribute
        {
            public readonly double Max;
            public readonly double Min;

            public NumberRangeAttribute(double min, double max)
            {
                Min = min;
                Max = max;
            }
        }

        [AttributeUsage(AttributeTargets.Property)]
        public sealed class IncrementAttribute : Attribute
        {
            public readonly double Increment;

            public IncrementAttribute(double increment)
            {
                Increment = increment;
            }
        }

        /// <summary>
        /// Unlike the range and increment attributes, this can also be applied to methods.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
        public sealed class SortAttribute : Attribute
        {
            public readonly int SortPriority;

            public SortAttribute(int priority)
            {
                SortPriority = priority;
            }
        }

        /// <summary>
        ///     Gets or sets a custom name for this SROption.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
        public sealed class DisplayNameAttribute : Attribute
        {
            public readonly string Name;

            public DisplayNameAttribute(string name)
            {
                Name = name;
            }
        }
        /// <summary>
        /// Created once by the static initializer, so every read of Current returns this instance.
        /// </summary>
        private static readonly SROptions _current = new SROptions();

        public static SROptions Current {
            get { return _current; }
        }

        public event SROptionsPropertyChanged PropertyChanged;

        /// <summary>
        /// Public, so code outside this class can raise the event for a named property.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            // Null when nothing has subscribed; the check avoids invoking a null delegate.
            if (PropertyChanged != null) {
                PropertyChanged(this, propertyName);
            }
        }
    }
}
