/*
 * Describes StringSequence as an alias of a sequence of strings, with each string bounded at 255
 * and a sequence bound of 100. The sequence type is made by the type-support factory. Its element
 * string type comes from the factory chosen by isPublic. The constructor keeps the non-public
 * result for the base.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.Utilities.Native;
using Renlarex.Dds.Core;
using Renlarex.Types.Dynamic;
using Omg.Types;

using DDSMonitoring;

namespace DDSMonitoring.Implementation
{
    internal class StringSequencePlugin :
        InterpretedTypePlugin<StringSequence, StringSequenceUnmanaged>
    {
        internal StringSequencePlugin()
            : base("global::DDSMonitoring.StringSequence",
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

            // The alias wraps the sequence type directly, so its element type and both bounds are
            // defined only here.
            return typeSupportFactory.CreateAliasWithAccessInfo<StringSequenceUnmanaged>(
                factory,
                "StringSequence",
                typeSupportFactory.CreateSequenceWithAccessInfo(
                    factory, factory.CreateString(255), 100));
        }
    }
}
