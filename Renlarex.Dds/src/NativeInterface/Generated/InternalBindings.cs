/*
 * Declares the native entry points of the "nddsc" library, all Cdecl, for the two sequence structs
 * and the topic description handle. Each partial block merges with the matching struct in Flat.cs,
 * whose wrappers call initialize, finalize, copy, ensure_length and get_reference and pass each
 * result to ReturnCode.CheckResult. Sequence methods take the struct by out, in or ref, so native
 * code reads or writes the managed fields directly, and their declared order must match the native
 * layout. The topic description methods take the handle by value.
 */
using System;
using System.Linq.Expressions;
using Renlarex.Dds.NativeInterface.Helpers;
namespace Renlarex.Dds.NativeInterface.Generated {
using System.Runtime.InteropServices;
partial struct DDS_SubscriberSeq {
/// <summary>
/// Fills every field through out, so it must run before any entry point that reads the struct; the
/// Initialize wrapper checks the returned DDS_Boolean.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean initialize(out DDS_SubscriberSeq self);
/// <summary>
/// With in, the struct goes as a read-only reference, so the native side sees the live _maximum
/// field rather than a copy.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern int get_maximum(in DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_maximum(ref DDS_SubscriberSeq self, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_absolute_maximum(ref DDS_SubscriberSeq self, int new_max);
/// <summary>
/// Backs the Length property in DDS_SubscriberSeq.cs; each read of Length is a native call on the
/// current struct.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern int get_length(in DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_length(ref DDS_SubscriberSeq self, int new_length);
/// <summary>
/// EnsureLength passes one value as both arguments, so EnsureLength(5) asks for length 5 with
/// maximum 5 and leaves no extra capacity.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean ensure_length(ref DDS_SubscriberSeq self, int length, int max);
/// <summary>
/// Returns a raw pointer to element i; GetReference hands it to the IntPtr overload of
/// ReturnCode.CheckResult before returning it.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_reference(in DDS_SubscriberSeq self, int i);
/// <summary>
/// The buffer pointer goes by ref, so the native call receives the address of the caller's IntPtr
/// variable rather than its value.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean loan_contiguous(ref DDS_SubscriberSeq self, ref IntPtr buffer, int new_length, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean loan_discontiguous(ref DDS_SubscriberSeq self, ref IntPtr buffer, int new_length, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean unloan(ref DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_contiguous_buffer(in DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_discontiguous_buffer(in DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean has_ownership(in DDS_SubscriberSeq self);
/// <summary>
/// Called by Destroy, which checks the returned DDS_Boolean.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean finalize(ref DDS_SubscriberSeq self);
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean copy_no_alloc(ref DDS_SubscriberSeq self, in DDS_SubscriberSeq src);
/// <summary>
/// Unlike the other mutators this returns an IntPtr, which is why CopyFrom checks it through the
/// IntPtr overload of CheckResult instead of the DDS_Boolean one.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_copy", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr copy(ref DDS_SubscriberSeq self, in DDS_SubscriberSeq src);
/// <summary>
/// The @ prefix keeps the identifier spelled exactly as the native suffix get.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_SubscriberSeq_get", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr @get(in DDS_SubscriberSeq self, int i);
}
}
namespace Renlarex.Dds.NativeInterface.Generated {
using System.Runtime.InteropServices;
partial struct DDS_TopicSeq {
/// <summary>
/// This block matches the subscriber block entry for entry, with the same parameter passing, and
/// backs the same five wrappers in Flat.cs.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_initialize", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean initialize(out DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern int get_maximum(in DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_set_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_maximum(ref DDS_TopicSeq self, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_set_absolute_maximum", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_absolute_maximum(ref DDS_TopicSeq self, int new_max);
/// <summary>
/// Backs the Length property in DDS_TopicSeq.cs.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern int get_length(in DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_set_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean set_length(ref DDS_TopicSeq self, int new_length);
/// <summary>
/// As with the subscriber sequence, EnsureLength supplies the same number for length and max.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_ensure_length", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean ensure_length(ref DDS_TopicSeq self, int length, int max);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get_reference", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_reference(in DDS_TopicSeq self, int i);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_loan_contiguous", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean loan_contiguous(ref DDS_TopicSeq self, ref IntPtr buffer, int new_length, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_loan_discontiguous", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean loan_discontiguous(ref DDS_TopicSeq self, ref IntPtr buffer, int new_length, int new_max);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_unloan", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean unloan(ref DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get_contiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_contiguous_buffer(in DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get_discontiguous_buffer", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_discontiguous_buffer(in DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_has_ownership", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean has_ownership(in DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_finalize", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean finalize(ref DDS_TopicSeq self);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_copy_no_alloc", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_Boolean copy_no_alloc(ref DDS_TopicSeq self, in DDS_TopicSeq src);
/// <summary>
/// Returns a pointer, not a DDS_Boolean; CopyFrom routes it through the IntPtr CheckResult
/// overload.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_copy", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr copy(ref DDS_TopicSeq self, in DDS_TopicSeq src);
[DllImport("nddsc", EntryPoint = "DDS_TopicSeq_get", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr @get(in DDS_TopicSeq self, int i);
}
partial struct DDS_TopicDescription {
/// <summary>
/// The handle goes by value; its implicit conversions let callers pass a plain IntPtr here. The
/// result is a raw native pointer that the caller must marshal itself.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_type_name", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_type_name(DDS_TopicDescription self);
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_name", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_name(DDS_TopicDescription self);
/// <summary>
/// Returns the participant as a raw pointer with no wrapper type applied.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_participant", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_participant(DDS_TopicDescription self);
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_user_objectI", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_user_objectI(DDS_TopicDescription self);
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_endpoint_type_name", CallingConvention = CallingConvention.Cdecl)]
internal static extern IntPtr get_endpoint_type_name(DDS_TopicDescription self);
/// <summary>
/// Unlike the other getters this reports status as a DDS_ReturnCode_t and writes the key kind
/// through ref, so the caller must pass an already assigned variable.
/// </summary>
[DllImport("nddsc", EntryPoint = "DDS_TopicDescription_get_key_kind", CallingConvention = CallingConvention.Cdecl)]
internal static extern DDS_ReturnCode_t get_key_kind(DDS_TopicDescription self, ref PRESTypePluginKeyKind keyKind);
}
}
