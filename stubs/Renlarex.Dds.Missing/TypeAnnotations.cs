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

