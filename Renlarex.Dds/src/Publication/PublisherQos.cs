/*
 * Holds a publisher's QoS policies in managed form and converts them to and from the native
 * DDS_PublisherQos structure. Instances come either from the native defaults (the Default
 * singleton and the private constructor) or from a native structure passed in by internal callers.
 * Each With method returns a memberwise copy with one policy replaced, so the public API never
 * changes an existing instance. ToNative fills a freshly initialized native structure that the
 * caller must finalize. ToStringImpl uses it to have the native library render the policies as
 * text, either all of them or only those that differ from a base QoS.
 */
using System;
using System.Collections.Immutable;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;
using Nullable = Renlarex.Utility.Nullable;

namespace Renlarex.Dds.Publication
{
    public sealed class PublisherQos : IEquatable<PublisherQos>
    {
        /// <summary>
        /// Built once, when the type is initialized, from the native default-initialized structure.
        /// </summary>
        public static PublisherQos Default { get; } = new PublisherQos();

        /// <summary>
        /// The native structure is initialized with its defaults, copied into managed policies, and
        /// then finalized in every case, including when FromNative throws.
        /// </summary>
        private PublisherQos()
        {
            DDS_PublisherQos native;
            DDS_PublisherQos.initialize(out native);
            try
            {
                FromNative(ref native);
            }
            finally
            {
                DDS_PublisherQos.finalize(ref native);
            }
        }

        /// <summary>
        /// Only reads from a structure the caller owns; it is not finalized here, so releasing it
        /// stays the caller's job.
        /// </summary>
        internal PublisherQos(ref DDS_PublisherQos native)
        {
            FromNative(ref native);
        }

        public Presentation Presentation { get; private set; }
        public Partition Partition { get; private set; }
        public GroupData GroupData { get; private set; }
        public EntityFactory EntityFactory { get; private set; }
        public AsynchronousPublisher AsynchronousPublisher { get; private set; }
        public ExclusiveArea ExclusiveArea { get; private set; }
        public EntityName PublisherName { get; private set; }

        public PublisherQos WithPresentation(Presentation policy)
        {
            // MemberwiseClone copies the policy references, so the copy shares every unchanged
            // policy with this instance; only the field set below differs, and this instance is
            // left as it was.
            PublisherQos qos = ShallowClone();
            qos.Presentation = Nullable.NotNull(policy);
            return qos;
        }

        /// <summary>
        /// Builds the policy through Presentation.With, then goes through the overload above, so
        /// builder results take the same copy-and-replace path as ready-made policies.
        /// </summary>
        public PublisherQos WithPresentation(Action<PresentationBuilder> build)
        {
            return WithPresentation(Presentation.With(build));
        }

        public PublisherQos WithPartition(Partition policy)
        {
            PublisherQos qos = ShallowClone();
            qos.Partition = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithPartition(Action<ImmutableList<string>.Builder> build)
        {
            return WithPartition(Partition.With(build));
        }

        public PublisherQos WithGroupData(GroupData policy)
        {
            PublisherQos qos = ShallowClone();
            qos.GroupData = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithGroupData(Action<ImmutableList<byte>.Builder> build)
        {
            return WithGroupData(GroupData.With(build));
        }

        public PublisherQos WithEntityFactory(EntityFactory policy)
        {
            PublisherQos qos = ShallowClone();
            qos.EntityFactory = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithAsynchronousPublisher(AsynchronousPublisher policy)
        {
            PublisherQos qos = ShallowClone();
            qos.AsynchronousPublisher = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithAsynchronousPublisher(Action<AsynchronousPublisherBuilder> build)
        {
            return WithAsynchronousPublisher(AsynchronousPublisher.With(build));
        }

        public PublisherQos WithExclusiveArea(ExclusiveArea policy)
        {
            PublisherQos qos = ShallowClone();
            qos.ExclusiveArea = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithExclusiveArea(Action<ExclusiveAreaBuilder> build)
        {
            return WithExclusiveArea(ExclusiveArea.With(build));
        }

        public PublisherQos WithPublisherName(EntityName policy)
        {
            PublisherQos qos = ShallowClone();
            qos.PublisherName = Nullable.NotNull(policy);
            return qos;
        }

        public PublisherQos WithPublisherName(Action<EntityNameBuilder> build)
        {
            return WithPublisherName(PublisherName.With(build));
        }

        // ---------------------------------------------------------------------
        // Equals
        // ---------------------------------------------------------------------
        public bool Equals(PublisherQos other)
        {
            // Null gives false and the same reference gives true without comparing policies;
            // otherwise all seven policies must be equal.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            return Presentation.Equals(other.Presentation) && Partition.Equals(other.Partition) && GroupData.Equals(other.GroupData)
                    && EntityFactory.Equals(other.EntityFactory) && AsynchronousPublisher.Equals(other.AsynchronousPublisher) && ExclusiveArea.Equals(other.ExclusiveArea)
                    && PublisherName.Equals(other.PublisherName);
        }

        public override int GetHashCode()
        {
            // Adds the same seven policies that Equals compares, in a fixed order, so instances
            // that are equal hash alike as long as each policy's hash agrees with its own Equals.
            var hashCode = new System.HashCode();
            hashCode.Add(Presentation);
            hashCode.Add(Partition);
            hashCode.Add(GroupData);
            hashCode.Add(EntityFactory);
            hashCode.Add(AsynchronousPublisher);
            hashCode.Add(ExclusiveArea);
            hashCode.Add(PublisherName);
            return hashCode.ToHashCode();
        }

        public override bool Equals(object obj)
        {
            // Any object that is not a PublisherQos becomes null through the as cast and so
            // compares false.
            return Equals(obj as PublisherQos);
        }

        // ---------------------------------------------------------------------
        // ToString
        // ---------------------------------------------------------------------
        private string ToStringImpl([AllowNull] PublisherQos baseQos, [AllowNull] QosPrintFormat format, bool printAll)
        {
            // Both native structures start as default so the finally block can finalize them on
            // every path, including the print-all path where baseStorage is never filled.
            DDS_PublisherQos storage = default;

            DDS_PublisherQos baseStorage = default;

            try
            {
                // The text is produced in two passes. The first native call gets IntPtr.Zero as
                // its buffer and reports the length it needs through bufferLengthRef into
                // bufferLength. The second call fills a buffer of that length.
                int bufferLength = 0;
                var bufferLengthRef = new Ref<int>(ref bufferLength);

                ToNative(out storage);

                // A null format falls back to a new QosPrintFormat, and its native form is passed
                // to both native calls.
                format ??= new QosPrintFormat();

                format.ToNative(out DDS_QosPrintFormat nativeFormat);

                if (printAll)
                {
                    // Print-all passes the native print-all sentinel in place of a base QoS, so
                    // every policy is printed, including those with default values.
                    ReturnCode.CheckResult(DDS_PublisherQosExt.to_string_w_params(in storage, IntPtr.Zero, bufferLengthRef.Pointer, DDS_PublisherQos.get_print_all_sentinelI(), in nativeFormat));
                }
                else
                {
                    // Without a base, a fresh default-built instance is the base. For example, a
                    // QoS that changed only Partition prints just the partition.
                    baseQos ??= new PublisherQos();
                    baseQos.ToNative(out baseStorage);
                    ReturnCode.CheckResult(DDS_PublisherQos.to_string_w_params(in storage, IntPtr.Zero, bufferLengthRef.Pointer, in baseStorage, in nativeFormat));
                }

                // The buffer is sized by the length from the first pass, and the using declaration
                // disposes it after buffer.ToString has copied the text out.
                using var buffer = new CString(bufferLength);

                // The second pass repeats the first pass's arguments with the real buffer, so both
                // passes use the same base and format.
                if (printAll)
                {
                    ReturnCode.CheckResult(DDS_PublisherQosExt.to_string_w_params(in storage, (IntPtr)buffer, bufferLengthRef.Pointer, DDS_PublisherQos.get_print_all_sentinelI(), in nativeFormat));
                }
                else
                {
                    ReturnCode.CheckResult(DDS_PublisherQos.to_string_w_params(in storage, (IntPtr)buffer, bufferLengthRef.Pointer, in baseStorage, in nativeFormat));
                }
                return buffer.ToString();
            }
            finally
            {
                // Runs even when an exception leaves the method, releasing whatever ToNative wrote
                // into either structure.
                DDS_PublisherQos.finalize(ref storage);
                DDS_PublisherQos.finalize(ref baseStorage);
            }
        }

        /// <summary>
        /// Converts these QoS parameters into a string.
        /// </summary>
        /// <returns>
        ///   A string containing all the parameters of these QoS, except those that have the default value.
        /// </returns>
        public override string ToString()
        {
            return ToStringImpl(null, null, false);
        }

        /// <summary>
        /// Converts these QoS parameters into a string.
        /// </summary>
        /// <param name="format">
        ///   A <see cref="Core.QosPrintFormat"/> object that specifies the format for this string.
        /// </param>
        /// <returns>
        ///   A string containing all the parameters of these QoS, except those that have the default value.
        /// </returns>
        public string ToString(QosPrintFormat format)
        {
            return ToStringImpl(null, format, false);
        }

        /// <summary>
        /// Converts these QoS parameters into a string.
        /// </summary>
        /// <param name="baseQos">
        ///   QoS policies to be used as the base for the string representation of these QoS.
        /// </param>
        /// <param name="format">
        ///   A <see cref="Core.QosPrintFormat"/> object that specifies the format for this string.
        /// </param>
        /// <returns>
        ///   A string containing all the parameters of these QoS, except those whose value is equal
        ///   to the one in the base QoS (the default QoS when no base is given).
        /// </returns>
        public string ToString(PublisherQos baseQos, QosPrintFormat format = null)
        {
            return ToStringImpl(baseQos, format, false);
        }

        /// <summary>
        /// Converts these QoS parameters into a string.
        /// </summary>
        /// <param name="baseQos">
        ///   A <see cref="Core.QosPrintAll"/> object, indicating that the string representation of
        ///   these QoS should contain all the parameters, including those that have the default value.
        /// </param>
        /// <param name="format">
        ///   A <see cref="Core.QosPrintFormat"/> object that specifies the format for this string.
        /// </param>
        /// <returns>
        ///   A string containing all the parameters of these QoS.
        /// </returns>
        public string ToString(QosPrintAll baseQos, QosPrintFormat format = null)
        {
            // The QosPrintAll argument only selects this overload; its value is never read, and
            // null is passed in place of a base QoS.
            return ToStringImpl(null, format, true);
        }

        // ---------------------------------------------------------------------
        // Non-Public
        // ---------------------------------------------------------------------
        private PublisherQos ShallowClone()
        {
            // Shared by every With method; the policy objects are shared between the two
            // instances, not duplicated.
            return (PublisherQos)MemberwiseClone();
        }

        private void FromNative(ref DDS_PublisherQos native)
        {
            // Each native field is read into its own managed policy; EntityFactory goes through a
            // static FromNative method rather than a constructor.
            Presentation = new Presentation(ref native.presentation);
            Partition = new Partition(ref native.partition);
            GroupData = new GroupData(ref native.group_data);
            EntityFactory = EntityFactory.FromNative(ref native.entity_factory);
            AsynchronousPublisher = new AsynchronousPublisher(ref native.asynchronous_publisher);
            ExclusiveArea = new ExclusiveArea(ref native.exclusive_area);
            PublisherName = new EntityName(ref native.publisher_name);
        }

        internal void ToNative(out DDS_PublisherQos native)
        {
            // Initialized before any policy writes into it, so every native field starts from its
            // native default.
            DDS_PublisherQos.initialize(out native);
            try
            {
                Presentation.ToNative(ref native.presentation);
                Partition.ToNative(ref native.partition);
                GroupData.ToNative(ref native.group_data);
                EntityFactory.ToNative(ref native.entity_factory);
                AsynchronousPublisher.ToNative(ref native.asynchronous_publisher);
                ExclusiveArea.ToNative(ref native.exclusive_area);
                PublisherName.ToNative(ref native.publisher_name);
            }
            catch
            {
                // If any policy fails to convert, the partly filled structure is finalized and the
                // exception is rethrown. A caller therefore owns the structure only when this
                // method returns normally, and must then finalize it, as ToStringImpl does.
                DDS_PublisherQos.finalize(ref native);
                throw;
            }
        }
    }
}
