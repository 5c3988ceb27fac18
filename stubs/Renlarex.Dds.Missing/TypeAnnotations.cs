// Stands in for the sample-type annotations of the vendored DDS library (Renlarex.Types): marker
// attributes that generated data classes carry to tell state-information and real-time topics
// apart. They carry no data.
using System;

namespace Renlarex.Types
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StateInfoAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class RealTimeAttribute : Attribute
    {
    }
}

namespace Renlarex.Types
{
    /// <summary>The IDL name under which a generated class is registered as a topic type.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class DDSTopicTypeAttribute : Attribute
    {
        public DDSTopicTypeAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Marks a generated class that stands for an IDL alias rather than a structure.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class AliasAttribute : Attribute
    {
    }
}
