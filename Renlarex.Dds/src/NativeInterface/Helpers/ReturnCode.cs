// Missing piece of the vendored DDS library: turns the return codes of native calls into
// exceptions.
namespace Renlarex.Dds.NativeInterface.Helpers
{
    using System;
    using System.Runtime.InteropServices;
    using Omg.Dds.Core;
    using Renlarex.Dds.NativeInterface.Generated;

    /// <summary>
    /// Every CheckResult overload here either returns normally or throws, and the ones with a
    /// result give back their input, so a check can wrap a native call and its result can be used
    /// directly.
    /// </summary>
    internal static class ReturnCode
    {
        internal static bool IsOk(DDS_ReturnCode_t code) => code == DDS_ReturnCode_t.DDS_RETCODE_OK;

        internal static bool IsOk(DDS_ExceptionCode_t code) => code == DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

        /// <summary>
        /// Returns normally for OK and throws the exception matching any other code.
        /// </summary>
        internal static DDS_ReturnCode_t CheckResult(DDS_ReturnCode_t code)
        {
            // The only value this can return is DDS_RETCODE_OK, so the return value is for
            // chaining, not for branching.
            switch (code)
            {
                case DDS_ReturnCode_t.DDS_RETCODE_OK:
                    return code;
                case DDS_ReturnCode_t.DDS_RETCODE_UNSUPPORTED:
                    throw new NotSupportedException("The operation is not supported");
                case DDS_ReturnCode_t.DDS_RETCODE_BAD_PARAMETER:
                    throw new ArgumentException("Bad parameter");
                case DDS_ReturnCode_t.DDS_RETCODE_PRECONDITION_NOT_MET:
                    throw new PreconditionNotMetException("Precondition not met");
                case DDS_ReturnCode_t.DDS_RETCODE_OUT_OF_RESOURCES:
                    throw new OutOfResourcesException("Out of resources");
                case DDS_ReturnCode_t.DDS_RETCODE_NOT_ENABLED:
                    throw new NotEnabledException("The entity is not enabled");
                case DDS_ReturnCode_t.DDS_RETCODE_IMMUTABLE_POLICY:
                    throw new ImmutablePolicyException("Immutable policy");
                case DDS_ReturnCode_t.DDS_RETCODE_INCONSISTENT_POLICY:
                    throw new InconsistentPolicyException("Inconsistent policy");
                // AlreadyClosedException is written with its full namespace because
                // Omg.Dds.Core.Exceptions is not among the imported namespaces.
                case DDS_ReturnCode_t.DDS_RETCODE_ALREADY_DELETED:
                    throw new Omg.Dds.Core.Exceptions.AlreadyClosedException("The entity was already deleted");
                case DDS_ReturnCode_t.DDS_RETCODE_TIMEOUT:
                    throw new TimeoutException("Timeout");
                case DDS_ReturnCode_t.DDS_RETCODE_ILLEGAL_OPERATION:
                    throw new IllegalOperationException("Illegal operation");
                case DDS_ReturnCode_t.DDS_RETCODE_NOT_ALLOWED_BY_SECURITY:
                    throw new NotAllowedBySecurityException("Not allowed by security");
                // Any other code, including a value with no name declared in DDS_ReturnCode_t,
                // lands here; the code's name goes into the message, or its number if it has no
                // name.
                default:
                    throw new DdsException($"DDS error {code}");
            }
        }

        /// <summary>
        /// The exception-code check returns nothing, unlike the return-code check, since the only
        /// input that does not throw is DDS_NO_EXCEPTION_CODE.
        /// </summary>
        internal static void CheckResult(DDS_ExceptionCode_t code)
        {
            switch (code)
            {
                case DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE:
                    return;
                case DDS_ExceptionCode_t.DDS_BAD_PARAM_SYSTEM_EXCEPTION_CODE:
                    throw new ArgumentException("Bad parameter");
                case DDS_ExceptionCode_t.DDS_NO_MEMORY_SYSTEM_EXCEPTION_CODE:
                    throw new OutOfResourcesException("Out of memory");
                // A bounds error becomes IndexOutOfRangeException, the managed exception for an
                // index outside an array.
                case DDS_ExceptionCode_t.DDS_BOUNDS_USER_EXCEPTION_CODE:
                    throw new IndexOutOfRangeException("Index out of bounds");
                default:
                    throw new DdsException($"DDS type code error {code}");
            }
        }

        /// <summary>A zero pointer returned by a native create or get call is an error.</summary>
        internal static IntPtr CheckResult(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
            {
                throw new DdsException("The native operation failed");
            }
            return ptr;
        }

        /// <summary>
        /// Throws for a null handle or one whose IsInvalid is true; a handle that is valid but
        /// already closed still passes, unlike with CheckNotClosed.
        /// </summary>
        internal static T CheckResult<T>(T handle) where T : SafeHandle
        {
            if (handle == null || handle.IsInvalid)
            {
                throw new DdsException("The native operation failed");
            }
            return handle;
        }

        internal static void CheckResult(DDS_Boolean ok)
        {
            // Only a value equal to False throws; every other value passes.
            if (ok == DDS_Boolean.False)
            {
                throw new DdsException("The native operation failed");
            }
        }

        internal static void CheckResult(RENLAREXBool ok)
        {
            // As with DDS_Boolean, only False throws; IsOk for RENLAREXBool instead requires True,
            // so a value that is neither passes this check yet is not counted as OK.
            if (ok == RENLAREXBool.False)
            {
                throw new DdsException("The native operation failed");
            }
        }

        /// <summary>
        /// Returns the handle while the entity is open; a closed or released handle throws.
        /// </summary>
        internal static T CheckNotClosed<T>(T handle, string entityName) where T : SafeHandle
        {
            // IsClosed is checked as well as IsInvalid, so a handle disposed earlier gives
            // ObjectDisposedException named after entityName instead of reaching a native call.
            if (handle == null || handle.IsClosed || handle.IsInvalid)
            {
                throw new ObjectDisposedException(entityName);
            }
            return handle;
        }
    }

    /// <summary>
    /// The checks of ReturnCode as extension methods, for calls written on the checked value.
    /// </summary>
    internal static class ReturnCodeExtensions
    {
        /// <summary>
        /// Each extension forwards to the ReturnCode method of the same shape, so both call styles
        /// throw the same exceptions.
        /// </summary>
        internal static DDS_ReturnCode_t CheckResult(this DDS_ReturnCode_t code) => ReturnCode.CheckResult(code);

        internal static void CheckResult(this DDS_ExceptionCode_t code) => ReturnCode.CheckResult(code);

        internal static IntPtr CheckResult(this IntPtr ptr) => ReturnCode.CheckResult(ptr);

        /// <summary>
        /// The generic form keeps the handle's own SafeHandle subtype, so a checked call can be
        /// assigned straight to a variable of that type.
        /// </summary>
        internal static T CheckResult<T>(this T handle) where T : SafeHandle => ReturnCode.CheckResult(handle);

        internal static void CheckResult(this DDS_Boolean ok) => ReturnCode.CheckResult(ok);

        internal static void CheckResult(this RENLAREXBool ok) => ReturnCode.CheckResult(ok);

        internal static bool IsOk(this DDS_ReturnCode_t code) => ReturnCode.IsOk(code);

        internal static bool IsOk(this RENLAREXBool ok) => ok == RENLAREXBool.True;
    }
}
