using System;
using System.Collections.Immutable;
using Renlarex.Dds.NativeInterface.Helpers;
using Generated = Renlarex.Dds.NativeInterface.Generated;
using Native = Renlarex.Dds.NativeInterface.Helpers;
using V = Renlarex.Utility.Nullable;

namespace Renlarex.Dds.Subscription
{
    /// <summary>
    /// The QoS policies that configure the behavior of a <see cref="Subscriber"/>.
    /// </summary>
    /// <seealso cref="Subscriber.Qos" />
    /// <seealso cref="Subscriber.SetQosWithProfile(string, string?)"/>
    public sealed class SubscriberQos
        : IEquatable<SubscriberQos>
    {
        /// <summary>
        /// The default value of <see cref="SubscriberQos"/>.
        /// </summary>
        /// <seealso cref="Subscriber.Qos"/>
        public static SubscriberQos Default { get; } = new SubscriberQos();

        /// <summary>
        /// Copies each policy out of the given native struct. This constructor does not finalize
        /// the struct.
        /// </summary>
        internal SubscriberQos(ref Generated.DDS_SubscriberQos native)
        {
            FromNative(ref native);
        }

        /// <summary>
        /// Builds the defaults by letting the native layer initialize a struct and reading it back.
        /// The struct is finalized in the finally block even if reading a policy throws. Default is
        /// created once through this constructor.
        /// </summary>
        private SubscriberQos()
        {
            Generated.DDS_SubscriberQos.initialize(out var native);
            try
            {
                FromNative(ref native);
            }
            finally
            {
                Generated.DDS_SubscriberQos.finalize(ref native);
            }
        }

        /// <summary>
        /// <see cref="Core.Policy.Presentation"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithPresentation(Core.Policy.Presentation)"/>
        /// <seealso cref="WithPresentation(Action{Core.Policy.PresentationBuilder})"/>
        public Core.Policy.Presentation Presentation { get; private set; }

        /// <summary>
        /// <see cref="Core.Policy.Partition"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithPartition(Core.Policy.Partition)"/>
        /// <seealso cref="WithPartition(Action{ImmutableList{String}.Builder})"/>
        public Core.Policy.Partition Partition { get; private set; }

        /// <summary>
        /// <see cref="Core.Policy.GroupData"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithGroupData(Core.Policy.GroupData)"/>
        /// <seealso cref="WithGroupData(Action{ImmutableList{byte}.Builder})"/>
        public Core.Policy.GroupData GroupData { get; private set; }

        /// <summary>
        /// <see cref="Core.Policy.EntityFactory"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithEntityFactory(Core.Policy.EntityFactory)"/>
        public Core.Policy.EntityFactory EntityFactory { get; private set; }

        /// <summary>
        /// <see cref="Core.Policy.ExclusiveArea"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithExclusiveArea(Core.Policy.ExclusiveArea)"/>
        /// <seealso cref="WithExclusiveArea(Action{Core.Policy.ExclusiveAreaBuilder})"/>
        public Core.Policy.ExclusiveArea ExclusiveArea { get; private set; }

        /// <summary>
        /// <see cref="Core.Policy.EntityName"/> QoS policy.
        /// </summary>
        /// <seealso cref="WithSubscriberName(Core.Policy.EntityName)"/>
        /// <seealso cref="WithSubscriberName(Action{Core.Policy.EntityNameBuilder})"/>
        public Core.Policy.EntityName SubscriberName { get; private set; }

        /// <summary>
        /// Sets the <see cref="Core.Policy.Presentation"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.Presentation"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>Presentation</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithPresentation(Core.Policy.Presentation policy)
        {
            var o = ShallowClone();
            // The null check runs before the assignment, so a null policy throws and never reaches
            // the copy. The copy is simply dropped.
            o.Presentation = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Uses a builder to set the <see cref="Core.Policy.Presentation"/> policy. 
        /// </summary>
        /// <param name="build">
        /// A delegate that will initialize a builder of type <see cref="Core.Policy.PresentationBuilder"/>.
        /// </param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>Presentation</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="build"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">
        /// The value provided by the builder does not pass validation.
        /// </exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithPresentation(Action<Core.Policy.PresentationBuilder> build)
        => WithPresentation(Presentation.With(build));

        /// <summary>
        /// Sets the <see cref="Core.Policy.Partition"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.Partition"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>Partition</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithPartition(Core.Policy.Partition policy)
        {
            var o = ShallowClone();
            o.Partition = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Uses a builder to set the <see cref="Core.Policy.Partition"/> policy. 
        /// </summary>
        /// <param name="build">
        /// A delegate that will initialize a builder of type <see cref="ImmutableList{T}.Builder"/>.
        /// </param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>Partition</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="build"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">
        /// The value provided by the builder does not pass validation.
        /// </exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithPartition(
            Action<ImmutableList<string>.Builder> build)
        => WithPartition(Partition.With(build));

        /// <summary>
        /// Sets the <see cref="Core.Policy.GroupData"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.GroupData"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>GroupData</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithGroupData(Core.Policy.GroupData policy)
        {
            var o = ShallowClone();
            o.GroupData = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Uses a builder to set the <see cref="Core.Policy.GroupData"/> policy. 
        /// </summary>
        /// <param name="build">
        /// A delegate that will initialize a builder of type <see cref="ImmutableList{T}.Builder"/>.
        /// </param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>GroupData</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="build"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">
        /// The value provided by the builder does not pass validation.
        /// </exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithGroupData(
            Action<ImmutableList<byte>.Builder> build)
        => WithGroupData(GroupData.With(build));

        /// <summary>
        /// Sets the <see cref="Core.Policy.EntityFactory"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.EntityFactory"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>EntityFactory</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithEntityFactory(Core.Policy.EntityFactory policy)
        {
            var o = ShallowClone();
            o.EntityFactory = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Sets the <see cref="Core.Policy.ExclusiveArea"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.ExclusiveArea"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>ExclusiveArea</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithExclusiveArea(Core.Policy.ExclusiveArea policy)
        {
            var o = ShallowClone();
            o.ExclusiveArea = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Uses a builder to set the <see cref="Core.Policy.ExclusiveArea"/> policy. 
        /// </summary>
        /// <param name="build">
        /// A delegate that will initialize a builder of type <see cref="Core.Policy.ExclusiveAreaBuilder"/>.
        /// </param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>ExclusiveArea</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="build"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">
        /// The value provided by the builder does not pass validation.
        /// </exception>
        /// <seealso cref="Subscriber.Qos"/>
        public SubscriberQos WithExclusiveArea(
            Action<Core.Policy.ExclusiveAreaBuilder> build)
        => WithExclusiveArea(ExclusiveArea.With(build));

        /// <summary>
        /// Sets the <see cref="Core.Policy.EntityName"/> QoS policy. 
        /// </summary>
        /// <param name="policy">An existing <see cref="Core.Policy.EntityName"/> object.</param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>SubscriberName</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="policy"/> is <c>null</c>.</exception>
        /// <seealso cref="Subscriber.Qos"/>
        /// <seealso cref="Subscriber.SetQosWithProfile(string, string?)"/>
        public SubscriberQos WithSubscriberName(Core.Policy.EntityName policy)
        {
            var o = ShallowClone();
            o.SubscriberName = V.NotNull(policy);
            return o;
        }

        /// <summary>
        /// Uses a builder to set the <see cref="Core.Policy.EntityName"/> policy. 
        /// </summary>
        /// <param name="build">
        /// A delegate that will initialize a builder of type <see cref="Core.Policy.EntityNameBuilder"/>.
        /// </param>
        /// <returns>
        /// A new <c>SubscriberQos</c> object with the assigned <c>SubscriberName</c>.
        /// The object on which this method is invoked is not modified.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="build"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">
        /// The value provided by the builder does not pass validation.
        /// </exception>
        /// <seealso cref="Subscriber.Qos"/>
        /// <seealso cref="Subscriber.SetQosWithProfile(string, string?)"/>
        public SubscriberQos WithSubscriberName(
            Action<Core.Policy.EntityNameBuilder> build)
        => WithSubscriberName(SubscriberName.With(build));

        /// <inheritdoc/>
        public bool Equals(SubscriberQos? other)
        {
            // A null other is never equal. The reference check is only a shortcut before comparing
            // the six policies one by one.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Two instances are equal only when all six policies compare equal. This list must
            // cover the same properties as GetHashCode.
            return Presentation.Equals(other.Presentation)
                && Partition.Equals(other.Partition)
                && GroupData.Equals(other.GroupData)
                && EntityFactory.Equals(other.EntityFactory)
                && ExclusiveArea.Equals(other.ExclusiveArea)
                && SubscriberName.Equals(other.SubscriberName);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Hashes the same six policies that Equals compares, so equal instances produce equal
            // hash codes. A policy added to one method must be added to the other.
            var hash = new System.HashCode();
            hash.Add(Presentation);
            hash.Add(Partition);
            hash.Add(GroupData);
            hash.Add(EntityFactory);
            hash.Add(ExclusiveArea);
            hash.Add(SubscriberName);
            return hash.ToHashCode();
        }

        /// <inheritdoc/>
        public override bool Equals(object? obj)
        {
            // The as cast turns an object of any other type into null, which the typed Equals
            // reports as not equal.
            return Equals(obj as SubscriberQos);
        }

        private string ToStringImpl(
            SubscriberQos? baseQos,
            Core.QosPrintFormat? format,
            bool printAll)
        {
            // Both native structs are declared before the try so the finally block can reach them
            // on every path, including the print-all path where baseNative is never filled and
            // stays default.
            Generated.DDS_SubscriberQos self = default;
            Generated.DDS_SubscriberQos baseNative = default;
            try
            {
                int count = 0;
                // The native printer is called twice: first with a null buffer so that it only
                // writes the required length into count through this reference, then again with a
                // buffer of that size. Both calls must get the same self, base and format, or the
                // second output may not fit the buffer sized by the first.
                Native.Ref<int> countRef = new Native.Ref<int>(ref count);

                ToNative(out self);
                // A null format falls back to a newly created default print format.
                var nonNullFormat = format ?? new Core.QosPrintFormat();
                nonNullFormat.ToNative(out var nativeFormat);

                if (printAll)
                {
                    // In print-all mode a sentinel takes the place of a base QoS, so every policy
                    // is printed rather than only the ones that differ.
                    ReturnCode.CheckResult(DDS_SubscriberQosExt.to_string_w_params(
                        in self,
                        IntPtr.Zero,
                        countRef.Pointer,
                        Generated.DDS_SubscriberQos.get_print_all_sentinelI(),
                        in nativeFormat));
                }
                else
                {
                    // Without a caller-supplied base, a fresh instance built from the native
                    // defaults serves as the comparison point, so only policies that differ from
                    // the defaults are printed.
                    var nonNullBaseQos = baseQos ?? new SubscriberQos();
                    nonNullBaseQos.ToNative(out baseNative);

                    ReturnCode.CheckResult(Generated.DDS_SubscriberQos.to_string_w_params(
                        in self,
                        IntPtr.Zero,
                        countRef.Pointer,
                        in baseNative,
                        in nativeFormat));
                }
                // The buffer is sized from the length reported by the first pass; count is passed
                // again so the native side knows how much room it has.
                using (var cString = new Native.CString(count))
                {
                    if (printAll)
                    {
                        ReturnCode.CheckResult(DDS_SubscriberQosExt.to_string_w_params(
                            in self,
                            (IntPtr)cString,
                            countRef.Pointer,
                            Generated.DDS_SubscriberQos.get_print_all_sentinelI(),
                            in nativeFormat));
                    }
                    else
                    {
                        ReturnCode.CheckResult(Generated.DDS_SubscriberQos.to_string_w_params(
                            in self,
                            (IntPtr)cString,
                            countRef.Pointer,
                            in baseNative,
                            in nativeFormat));
                    }
                    return cString.ToString();
                }
            }
            finally
            {
                // Runs whether printing succeeded or threw, so the native copies built by ToNative
                // never outlive this call.
                Generated.DDS_SubscriberQos.finalize(ref self);
                Generated.DDS_SubscriberQos.finalize(ref baseNative);
            }
        }

        /// <summary>
        /// Returns a string representation of this object using
        /// the default <see cref="SubscriberQos"/> as the base QoS to calculate what QoS
        /// policies are different from the base QoS.
        /// </summary>
        /// <returns>
        /// A string representation of this Qos. This method only returns the QoS policies that
        /// differ from the base QoS.
        /// </returns>
        public override string ToString()
        {
            // Passing no base and no format prints only the policies that differ from the
            // defaults, using the default print format.
            return ToStringImpl(null, null, false);
        }

        /// <summary>
        /// Returns a string representation of this object using the default
        /// <see cref="SubscriberQos"/> as the base QoS, with the given format.
        /// </summary>
        /// <param name="format">
        /// The desired print format. If <c>format</c> is not set in the call or is set to
        /// <c>null</c>, the <c>ToString</c> method uses the default <see cref="Core.QosPrintFormat"/>.
        /// </param>
        /// <returns>
        /// A string representation of this Qos. This method only returns the QoS policies that
        /// differ from the base QoS.
        /// </returns>
        /// <seealso cref="Renlarex.Dds.Core.QosPrintFormat"/>
        public string ToString(Core.QosPrintFormat? format)
        {
            return ToStringImpl(null, format, false);
        }

        /// <summary>
        /// Returns a string representation of this object using the passed-to base QoS policies
        /// to calculate what QoS policies are different.
        /// </summary>
        /// <param name="baseQos">
        /// The QoS policies that will be used to determine which QoS policies will be printed.
        /// If <c>null</c>, the default <see cref="SubscriberQos"/> is used as the base.
        /// </param>
        /// <param name="format">
        /// The desired print format. If <c>format</c> is not set in the call or is set to
        /// <c>null</c>, the <c>ToString</c> method uses the default <see cref="Core.QosPrintFormat"/>.
        /// </param>
        /// <returns>
        /// A string representation of this Qos. This method only returns the QoS policies that
        /// differ from the base QoS.
        /// </returns>
        public string ToString(SubscriberQos baseQos, Core.QosPrintFormat? format = null)
        {
            // A null baseQos here also falls back to the defaults, as ToStringImpl handles null
            // the same way for every overload.
            return ToStringImpl(baseQos, format, false);
        }

        /// <summary>
        /// Returns a string representation of all the QoS policies.
        /// <para>
        /// This method prints all of the QoS policies, including policies that have their
        /// default values. You can also specify what formatting will be used for the generated
        /// string using the <c>format</c> parameter.
        /// </para>
        /// </summary>
        /// <param name="baseQos">
        /// Selects printing of all the QoS policies.
        /// </param>
        /// <param name="format">
        /// The desired print format. If <c>format</c> is not set in the call or is set to
        /// <c>null</c>, the <c>ToString</c> method uses the default <see cref="Core.QosPrintFormat"/>.
        /// </param>
        /// <returns>A string representation of this Qos.</returns>
        /// <seealso cref="Renlarex.Dds.Core.QosPrintFormat"/>
        public string ToString(Core.QosPrintAll baseQos, Core.QosPrintFormat? format = null)
        {
            // The QosPrintAll argument only selects this overload; its value is not read, and no
            // base QoS is used.
            return ToStringImpl(null, format, true);
        }

        /// <summary>
        /// MemberwiseClone copies the six policy references, so a copy shares its policy objects
        /// with the original until one property is replaced. Each With method changes only the
        /// copy, which leaves the original unchanged.
        /// </summary>
        SubscriberQos ShallowClone()
        {
            return (SubscriberQos)MemberwiseClone();
        }

        /// <summary>
        /// Replaces all six policies from the native struct. It is used both by the constructors
        /// and for reading the native defaults.
        /// </summary>
        void FromNative(ref Generated.DDS_SubscriberQos native)
        {
            Presentation = new Core.Policy.Presentation(ref native.presentation);
            Partition = new Core.Policy.Partition(ref native.partition);
            GroupData = new Core.Policy.GroupData(ref native.group_data);
            EntityFactory = Core.Policy.EntityFactory.FromNative(ref native.entity_factory);
            ExclusiveArea = new Core.Policy.ExclusiveArea(ref native.exclusive_area);
            SubscriberName = new Core.Policy.EntityName(ref native.subscriber_name);
        }

        /// <summary>
        /// On success the caller owns the returned native struct and must finalize it. On failure
        /// it is finalized here before the exception propagates, so no partly filled struct leaks.
        /// </summary>
        internal void ToNative(out Generated.DDS_SubscriberQos native)
        {
            // Initializing first gives every native member a defined starting value before the
            // policies write into it, and gives the catch block something it can finalize.
            Generated.DDS_SubscriberQos.initialize(out native);
            try
            {
                Presentation.ToNative(ref native.presentation);
                Partition.ToNative(ref native.partition);
                GroupData.ToNative(ref native.group_data);
                EntityFactory.ToNative(ref native.entity_factory);
                ExclusiveArea.ToNative(ref native.exclusive_area);
                SubscriberName.ToNative(ref native.subscriber_name);
            }
            catch
            {
                Generated.DDS_SubscriberQos.finalize(ref native);
                throw;
            }
        }
    }
}
