/*
 * Describes DataRepresentationId_t to the runtime as an alias, named DataRepresentationId_t, over
 * a 16-bit signed integer. The constructor builds the non-public form immediately. Calling
 * CreateDynamicType with its default argument of true gives the public form through the same
 * steps, with only the type factory differing.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class DataRepresentationId_tPlugin :
        InterpretedTypePlugin<DataRepresentationId_t, DataRepresentationId_tUnmanaged>
    {
        internal DataRepresentationId_tPlugin()
            : base("global::DDSMonitoring.DataRepresentationId_t",
                   false,
                   CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            var factory = ServiceEnvironment.Instance.Internal
                .GetTypeFactory(isPublic);
            var typeSupportFactory = ServiceEnvironment.Instance.Internal
                .TypeSupportFactory;

            // The primitive comes from the factory selected by isPublic, so the alias and its base
            // type come from the same form.
            return typeSupportFactory.CreateAliasWithAccessInfo<DataRepresentationId_tUnmanaged>(
                factory,
                "DataRepresentationId_t",
                factory.GetPrimitiveType<System.Int16>());
        }
    }
}
