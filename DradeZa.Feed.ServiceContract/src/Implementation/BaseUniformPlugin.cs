/*
 * Converts BaseUniform samples to and from BaseUniformUnmanaged and builds the DDS type that
 * describes them. A uniform is keyed by its Number, carries an unbounded sequence of
 * BaseUniformPart elements that each part's own unmanaged struct converts, and holds an optional
 * BaseBinaryReference image. ToNative and FromNative visit the members in the same order and stop
 * after Number when only keys are wanted.
 */
using System;
using System.Runtime.InteropServices;
using Omg.Types;
using Renlarex.Dds.Core;
using Renlarex.Dds.Core.Status;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    [StructLayout(
        LayoutKind.Sequential, 
        Pack = 8)]
    public struct BaseUniformUnmanaged : INativeTopicType<BaseUniform>
    {
        private int Number;
        private NativeSeq Parts;
        private NativeManagedOptional ImageReference;

        /// <summary>
        /// Both members receive optionalsOnly and decide for themselves what to release; Number is
        /// an int and needs no release.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Parts.Destroy<BaseUniformPart, BaseUniformPartUnmanaged>(optionalsOnly);
            ImageReference.Destroy<BaseBinaryReference, BaseBinaryReferenceUnmanaged>(optionalsOnly);

        }

        public void FromNative(BaseUniform sample, bool keysOnly = false)
        {
            sample.Number = Number;
            // Number is the only member converted on a keys-only pass. It is also the member
            // flagged isKey: true in the type below, so keep the two in step.
            if (keysOnly)
            {
                return;
            }
            // The parts are read into the sample's existing Parts collection. Passing false means
            // every member of each part is converted, not only Code and Person.
            Parts.FromNative<BaseUniformPart, BaseUniformPartUnmanaged>(sample.Parts, false);
            BaseBinaryReference tempImageReference;
            ImageReference.FromNative<BaseBinaryReference, BaseBinaryReferenceUnmanaged>(out tempImageReference);
            sample.ImageReference = tempImageReference;

        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Number = 0;
            // The sequence starts at length 0 with a maximum of int.MaxValue, the same 2147483647
            // bound given to CreateSequenceWithAccessInfo for Parts.
            Parts.Initialize<BaseUniformPart, BaseUniformPartUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        /// <summary>
        /// On a keys-only pass only Number is written, and Parts and ImageReference keep whatever
        /// the native struct held before.
        /// </summary>
        public void ToNative(BaseUniform sample, bool keysOnly = false)
        {
            Number = sample.Number;
            if (keysOnly)
            {
                return;
            }
            // Each part is converted in full because false is passed, so a part whose Color is
            // null throws from BaseUniformPartUnmanaged.ToNative.
            Parts.ToNative<BaseUniformPart, BaseUniformPartUnmanaged>(sample.Parts, false);
            ImageReference.ToNative<BaseBinaryReference, BaseBinaryReferenceUnmanaged>(sample.ImageReference);

        }

    }

    internal class BaseUniformPlugin : InterpretedTypePlugin<BaseUniform, BaseUniformUnmanaged>
    {
        

        /// <summary>
        /// The true argument matches the other plugins whose types flag a member isKey: true.
        /// </summary>
        internal BaseUniformPlugin() : base(
            "global::DradeZa.Feed.ServiceContract.BaseUniform",
            true,
            CreateDynamicType(false)) { }
        
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory typeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            
            // Parts is built as a sequence of the BaseUniformPart dynamic type with a 2147483647
            // bound. ImageReference is flagged isExternal to match its optional slot.
            StructMember[] topicTypeStructMembers = {
                new StructMember(
                    name: "Number",
                    type: typeFactory.GetPrimitiveType<Int32>(),
                    id: 0,
                    isKey: true,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "Parts",
                    type: typeSupportFactory.CreateSequenceWithAccessInfo(
                        typeFactory,
                        BaseUniformPartSupport.Instance.GetDynamicTypeInternal(isPublic),
                        2147483647),
                    id: 1,
                    isKey: false,
                    isOptional: false,
                    isExternal: false),
                new StructMember(
                    name: "ImageReference",
                    type: BaseBinaryReferenceSupport.Instance.GetDynamicTypeInternal(isPublic),
                    id: 2,
                    isKey: false,
                    isOptional: false,
                    isExternal: true),
            };
            
            // The type uses Appendable extensibility and a :: separated name, like the other types
            // here.
            DynamicType type = typeSupportFactory.CreateTypeWithAccessInfo<
                BaseUniformUnmanaged>(
                typeFactory
                    .BuildStruct()
                    .WithExtensibility(ExtensibilityKind.Appendable)
                    .WithName("DradeZa::Feed::ServiceContract::BaseUniform")
                    .AddMembers(topicTypeStructMembers));
            
            return type;
        }

    }
    
}
