/*
 * A placeholder IDynamicDataValue<T> for value types that have no real accessor: every get and
 * set, whether by member name or by member id, throws an ArgumentException that names T as the
 * invalid value type.
 */
using System;
using System.Dynamic;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Core;

namespace Renlarex.Dds.NativeInterface
{
    internal sealed class DynamicDataValue<T> : IDynamicDataValue<T>
    {
        private DynamicDataValue()
        {
        }

        /// <summary>
        /// The cast goes through object because DynamicDataValue.Instance is the non-generic type;
        /// if it does not implement IDynamicDataValue&lt;T&gt;, the cast fails while this generic
        /// type is being initialized.
        /// </summary>
        private static IDynamicDataValue<T> instance = (IDynamicDataValue<T>)(object)DynamicDataValue.Instance;
        internal static IDynamicDataValue<T> Instance => instance;

        T IDynamicDataValue<T>.GetValue(NativeDynamicData native, string memberName)
        {
            // The parameter name passed is "T", so the error points at the type argument rather
            // than at a method argument.
            throw new ArgumentException($"Invalid value type '{typeof(T)}'", "T");
        }

        T IDynamicDataValue<T>.GetValue(NativeDynamicData native, int memberId)
        {
            throw new ArgumentException($"Invalid value type '{typeof(T)}'", "T");
        }

        void IDynamicDataValue<T>.SetValue(NativeDynamicData native, string memberName, T value)
        {
            throw new ArgumentException($"Invalid value type '{typeof(T)}'", "T");
        }

        void IDynamicDataValue<T>.SetValue(NativeDynamicData native, int memberId, T value)
        {
            throw new ArgumentException($"Invalid value type '{typeof(T)}'", "T");
        }
    }
}
