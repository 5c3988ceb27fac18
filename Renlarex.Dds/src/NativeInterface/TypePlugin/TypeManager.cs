namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    using System;
    using Renlarex.Dds.NativeInterface.Generated;
    using Renlarex.Dds.NativeInterface.Helpers;

    /// <summary>
    /// An interface for a native wrapper type for a complex Topic Type.
    ///
    /// Native wrapper types are case class that:
    /// 1. Map from the native type the user interface type (ToNative method).
    /// 2. Map from the user interface type to the native type (Initialize method).
    /// 3. Have a marshaling class object that contains methods:
    ///    IntPtr MarshalManagedToNative(object managedObj);
    ///    object MarshalNativeToManaged(IntPtr ptr);
    ///    object GetInstance(string cookie);
    ///
    /// Native wrapper types can be registered with a Topic Type Support
    /// as custom marshaling class. This allows serializing and deserializing
    /// a Topic Type.
    ///
    /// Registration is done via the function:
    ///    RenlarexDdsExport void
    ///    RENLAREXTypePluginUserData_setMarshalingCallbacks(
    ///        struct DDS_TypeCode* typecode,
    ///        DDS_RTIXCdrTypePluginMarshalingMethod marshalingMethod);
    /// </summary>
    /// <typeparam name="TManaged">
    /// The user interface type. E.g DDS_Long.
    /// </typeparam>
    public interface INativeTopicType<TManaged>
    {
        /// <summary>
        /// The flags decide whether nested pointers and their memory are allocated here, so Destroy
        /// must match the same choices.
        /// </summary>
        void Initialize(bool allocatePointers = true, bool allocateMemory = true);
        /// <summary>
        /// With optionalsOnly set, only the optional members are released and the rest of the
        /// sample stays usable.
        /// </summary>
        void Destroy(bool optionalsOnly);

        /// <summary>
        /// With keysOnly set, only key fields are mapped, which is enough for key-based operations.
        /// </summary>
        void ToNative(TManaged sample, bool keysOnly = false);
        void FromNative(TManaged sample, bool keysOnly = false);
    }
}
