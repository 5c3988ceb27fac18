/*
 * Holds a topic's participant, name and type name, either as given or read from a native topic
 * description. Static helpers map native description pointers to their managed objects. They store
 * the link in the native description's user-object slot through a private storage class, so a
 * managed description can be recovered from its pointer later.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Core;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Dds.NativeInterface.Generated;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Internal implementation of <see cref="ITopicDescription" />.
    /// </summary>
    internal class TopicDescription : ITopicDescription
    {
        internal TopicDescription(DomainParticipant participant, string name, string typeName)
        {
            DomainParticipant = participant;
            Name = name;
            TypeName = typeName;
        }

        internal TopicDescription(DomainParticipant participant, IntPtr nativeTd)
        {
            DomainParticipant = participant;
            // Each native getter result is checked before the string is converted to a managed
            // string. The type name on the next line works the same way.
            Name = DDS_TopicDescription.get_name((DDS_TopicDescription)nativeTd).CheckResult().FromNative();
            TypeName = DDS_TopicDescription.get_type_name((DDS_TopicDescription)nativeTd).CheckResult().FromNative();
        }

        public DomainParticipant DomainParticipant { get; }

        public string Name { get; }

        public string TypeName { get; }

        #region Internal

        /// <summary>
        /// Calling Dispose on a description directly always throws an InvalidOperationException.
        /// </summary>
        void IDisposable.Dispose() => throw new InvalidOperationException();

        // TopicDescription managed objects are stored just like NativeEntity ones...
        private static readonly INativeStorage nativeStorage = new NativeStorage();

        public static ITopicDescription GetManagedEntity(IntPtr nativeTopicDesc)
        {
            // Passing throwIfMissing: true asks for an error, rather than an empty result, when no
            // managed object is stored for the pointer.
            return nativeStorage.GetManagedObject<ITopicDescription>(nativeTopicDesc, throwIfMissing: true);
        }

        public static void StoreManagedEntity(IntPtr nativeTopicDesc, object managedTopicDesc)
        {
            nativeStorage.StoreManagedObject(nativeTopicDesc, managedTopicDesc);
        }

        public static void ReleaseManagedEntity(IntPtr nativeTopicDesc)
        {
            nativeStorage.ReleaseManagedObject(nativeTopicDesc);
        }

        // ...only by their own special storage class
        private class NativeStorage : INativeStorage
        {
            /// <summary>
            /// Fetches the address of the description's user-object slot and dereferences it to
            /// read the stored handle, checking each step.
            /// </summary>
            public IntPtr GetObject(IntPtr nativeEntity)
            {
                return DDS_TopicDescription.get_user_objectI((DDS_TopicDescription)nativeEntity)
                    .CheckResult()
                    .Dereference<IntPtr>()
                    .CheckResult();
            }

            public void SetObject(IntPtr nativeEntity, IntPtr nativeObject)
            {
                // Writes the handle through the same slot address that GetObject reads, so the two
                // methods stay paired.
                DDS_TopicDescription.get_user_objectI((DDS_TopicDescription)nativeEntity)
                    .CheckResult()
                    .AssignToDoublePointer<byte>(nativeObject);
            }
        }

        #endregion
    }
}
