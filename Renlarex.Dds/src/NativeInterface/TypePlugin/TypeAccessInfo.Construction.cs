// Missing piece of the vendored DDS library: the construction of TypeAccessInfo<T>, which tells
// the native interpreter the size of the unmanaged sample type T and the offset of each field.
namespace Renlarex.Dds.NativeInterface.TypePlugin
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using Renlarex.Dds.NativeInterface.Helpers;

    internal sealed partial class TypeAccessInfo<T>
    {
        /// <summary>
        /// One member access info per instance field of T, in declaration order, each holding
        /// the field's byte offset. The array lives in unmanaged memory, which Dispose frees.
        /// </summary>
        private TypeAccessInfo() : base(Unsafe.SizeOf<T>())
        {
            FieldInfo[] fields = typeof(T).GetFields(
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            int infoSize = Unsafe.SizeOf<RTIXCdrMemberAccessInfo>();
            IntPtr infos = Marshal.AllocHGlobal(Math.Max(1, fields.Length) * infoSize);
            for (int i = 0; i < fields.Length; i++)
            {
                var info = default(RTIXCdrMemberAccessInfo);
                info.bindingMemberValueOffset = (int)Marshal.OffsetOf<T>(fields[i].Name);
                info.skipDeserialization = RTIXCdrBoolean.False;
                Marshal.StructureToPtr(info, infos + i * infoSize, false);
            }
            SampleAccessInfo.Value.memberAccessInfos = infos;
        }
    }
}
