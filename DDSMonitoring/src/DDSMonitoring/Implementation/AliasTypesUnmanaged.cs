// Generated native layouts of the DDS monitoring alias types (DDSMonitoring): each holds the
// single value of its managed class, in the style of StatusMaskUnmanaged.
using Renlarex.Dds.NativeInterface.TypePlugin;

namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// Native twin of StatusKind: one 64-bit ulong, the widest layout in this file; ToNative copies
    /// the managed Value in and FromNative copies it back out.
    /// </summary>
    public struct StatusKindUnmanaged : INativeTopicType<StatusKind>
    {
        /// <summary>
        /// Both copies assign without a cast, so this field and the managed Value must keep the
        /// same type.
        /// </summary>
        private ulong Value;

        /// <summary>
        /// Nothing to release: the struct holds no pointer or buffer, so optionalsOnly has no
        /// effect.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(StatusKind sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        /// <summary>
        /// Both flags are ignored, and a fresh layout is always zero.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0ul;
        }

        /// <summary>
        /// keysOnly is ignored; the one value is copied whether or not only keys are asked for.
        /// </summary>
        public void ToNative(StatusKind sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// ReturnCode_t is carried as a signed 32-bit int, so negative values cross unchanged.
    /// </summary>
    public struct ReturnCode_tUnmanaged : INativeTopicType<ReturnCode_t>
    {
        private int Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(ReturnCode_t sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0;
        }

        public void ToNative(ReturnCode_t sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// QosPolicyId_t is also a plain int; Destroy and the flags behave as in StatusKindUnmanaged.
    /// </summary>
    public struct QosPolicyId_tUnmanaged : INativeTopicType<QosPolicyId_t>
    {
        private int Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(QosPolicyId_t sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0;
        }

        public void ToNative(QosPolicyId_t sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// DomainId_t: one int, zeroed by Initialize and copied unchanged in both directions.
    /// </summary>
    public struct DomainId_tUnmanaged : INativeTopicType<DomainId_t>
    {
        private int Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(DomainId_t sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0;
        }

        public void ToNative(DomainId_t sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// DataRepresentationId_t is the only 16-bit layout here; its managed Value must stay a short
    /// for both assignments to compile.
    /// </summary>
    public struct DataRepresentationId_tUnmanaged : INativeTopicType<DataRepresentationId_t>
    {
        private short Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(DataRepresentationId_t sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0;
        }

        public void ToNative(DataRepresentationId_t sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// From here through CompressionIdMask every layout has the same shape: one uint, zero after
    /// Initialize.
    /// </summary>
    public struct ViewStateMaskUnmanaged : INativeTopicType<ViewStateMask>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(ViewStateMask sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(ViewStateMask sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// ViewStateKind uses the same uint layout as ViewStateMask but is a separate struct for its
    /// own managed type.
    /// </summary>
    public struct ViewStateKindUnmanaged : INativeTopicType<ViewStateKind>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(ViewStateKind sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(ViewStateKind sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// SampleStateMask: one uint copied unchanged, so for example 5u written by ToNative reads back
    /// as 5u.
    /// </summary>
    public struct SampleStateMaskUnmanaged : INativeTopicType<SampleStateMask>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(SampleStateMask sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(SampleStateMask sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// SampleStateKind: the same single uint as SampleStateMask.
    /// </summary>
    public struct SampleStateKindUnmanaged : INativeTopicType<SampleStateKind>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(SampleStateKind sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(SampleStateKind sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// InstanceStateMask: one uint with no native memory of its own, so Destroy stays empty.
    /// </summary>
    public struct InstanceStateMaskUnmanaged : INativeTopicType<InstanceStateMask>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(InstanceStateMask sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(InstanceStateMask sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// InstanceStateKind: one uint, handled like InstanceStateMask.
    /// </summary>
    public struct InstanceStateKindUnmanaged : INativeTopicType<InstanceStateKind>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(InstanceStateKind sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(InstanceStateKind sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>
    /// CompressionIdMask: one uint; its managed type is the one CompressionIdMaskSupport is built
    /// for.
    /// </summary>
    public struct CompressionIdMaskUnmanaged : INativeTopicType<CompressionIdMask>
    {
        private uint Value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(CompressionIdMask sample, bool keysOnly = false)
        {
            sample.Value = this.Value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.Value = 0u;
        }

        public void ToNative(CompressionIdMask sample, bool keysOnly = false)
        {
            this.Value = sample.Value;
        }
    }

    /// <summary>The one member of TransportPriorityQosPolicy, the priority value.</summary>
    public struct TransportPriorityQosPolicyUnmanaged : INativeTopicType<TransportPriorityQosPolicy>
    {
        /// <summary>
        /// The name is lower-case here and on the managed class, and both copies read and write
        /// sample.value directly.
        /// </summary>
        private int value;

        public void Destroy(bool optionalsOnly)
        {
        }

        public void FromNative(TransportPriorityQosPolicy sample, bool keysOnly = false)
        {
            sample.value = this.value;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            this.value = 0;
        }

        public void ToNative(TransportPriorityQosPolicy sample, bool keysOnly = false)
        {
            this.value = sample.value;
        }
    }

    /// <summary>InstanceHandle_t aliases RENLAREXInstanceHandle, whose layout it reuses.</summary>
    public struct InstanceHandle_tUnmanaged : INativeTopicType<InstanceHandle_t>
    {
        /// <summary>
        /// A nested struct held by value: its Destroy, Initialize and conversions change this field
        /// in place, so copying it to a local first would lose those changes.
        /// </summary>
        private RENLAREXInstanceHandleUnmanaged Value;

        public void Destroy(bool optionalsOnly)
        {
            // optionalsOnly is passed through unchanged, so the nested layout decides what it
            // frees.
            Value.Destroy(optionalsOnly);
        }

        public void FromNative(InstanceHandle_t sample, bool keysOnly = false)
        {
            // FromNative fills an existing managed object, so a missing RENLAREXInstanceHandle is
            // created first; an existing one is reused and overwritten.
            if (sample.Value == null)
            {
                sample.Value = new RENLAREXInstanceHandle();
            }
            Value.FromNative(sample.Value, keysOnly);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Both allocation flags go to the nested layout unchanged.
            Value.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(InstanceHandle_t sample, bool keysOnly = false)
        {
            // sample.Value is handed over as it is; keysOnly is forwarded in both directions,
            // unlike in the single-value structs above, which ignore it.
            Value.ToNative(sample.Value, keysOnly);
        }
    }

    /// <summary>
    /// StringSequence: at most 100 strings of at most 255 characters, the bounds of its dynamic
    /// type in StringSequencePlugin.
    /// </summary>
    public struct StringSequenceUnmanaged : INativeTopicType<StringSequence>
    {
        private NativeStringSeq Value;

        public void Destroy(bool optionalsOnly)
        {
            // With optionalsOnly the sequence stays allocated; only a full Destroy releases it.
            if (optionalsOnly)
            {
                return;
            }
            Value.Destroy();
        }

        public void FromNative(StringSequence sample, bool keysOnly = false)
        {
            // keysOnly is ignored, so the whole sequence is always copied into sample.Value.
            Value.FromNative(sample.Value);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // allocatePointers is ignored and allocateMemory is passed on to the sequence; the 255
            // here must match the bound ToNative passes.
            Value.Initialize(100, 100, 255, allocateMemory);
        }

        public void ToNative(StringSequence sample, bool keysOnly = false)
        {
            // This 255 string bound and the one in Initialize must stay in step with the dynamic
            // type built by StringSequencePlugin.
            Value.ToNative(sample.Value, 255);
        }
    }
}
