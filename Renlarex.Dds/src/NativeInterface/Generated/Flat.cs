using System;
using System.Linq.Expressions;
using Renlarex.Dds.NativeInterface.Helpers;
namespace Renlarex.Dds.NativeInterface.Generated {
    partial struct DDS_SubscriberSeq : INativeSequence<DDS_SubscriberSeq> {
        public void Initialize()  => ReturnCode.CheckResult(initialize(out this));
        public void Destroy()  => ReturnCode.CheckResult(finalize(ref this));
        public void CopyFrom(ref DDS_SubscriberSeq other)  => ReturnCode.CheckResult(copy(ref this, other));
        public void EnsureLength(int length)  => ReturnCode.CheckResult(ensure_length(ref this, length, length));
        public System.IntPtr GetReference(int index)  => ReturnCode.CheckResult(get_reference(this, index));
    }

    [System.CodeDom.Compiler.GeneratedCode("connextdds", "7.3.0.8")]
    internal partial struct DDS_TopicDescription {
        internal IntPtr Ptr { get; set; }

        public static implicit operator IntPtr(DDS_TopicDescription handle)  { return handle.Ptr; }
        public static implicit operator DDS_TopicDescription(IntPtr ptr)  => new DDS_TopicDescription { Ptr = ptr };

        internal void CheckResult()  => Renlarex.Dds.NativeInterface.Helpers.ReturnCode.CheckResult(Ptr);
    }

    partial struct DDS_TopicSeq : INativeSequence<DDS_TopicSeq> {
        public void Initialize()  => ReturnCode.CheckResult(initialize(out this));

        public void Destroy()  => ReturnCode.CheckResult(finalize(ref this));
        public void CopyFrom(ref DDS_TopicSeq other)  => ReturnCode.CheckResult(copy(ref this, other));
        public void EnsureLength(int length)  => ReturnCode.CheckResult(ensure_length(ref this, length, length));
        public System.IntPtr GetReference(int index)  => ReturnCode.CheckResult(get_reference(this, index));
    }
}
