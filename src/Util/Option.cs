using System;

namespace Util
{
    /// <summary>
    /// A value that may be missing; Match runs the branch that applies, and a null branch is skipped.
    /// </summary>
    public struct Option<T>
    {
        public static Option<T> None => new Option<T>();

        public bool HasValue { get; }

        public T Value { get; }

        internal Option(T value)
        {
            Value = value;
            HasValue = true;
        }

        public void Match(Action<T> some, Action none)
        {
            if (HasValue)
            {
                some?.Invoke(Value);
            }
            else
            {
                none?.Invoke();
            }
        }
    }

    public static class Option
    {
        /// <summary>
        /// A null value gives None.
        /// </summary>
        public static Option<T> Create<T>(T value)
        {
            return value == null ? Option<T>.None : new Option<T>(value);
        }
    }
}
