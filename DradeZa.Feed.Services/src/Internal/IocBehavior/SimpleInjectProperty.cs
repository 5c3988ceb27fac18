using System;

namespace DradeZa.Feed.Services.Internal.IocBehavior
{
    /// <summary>
    /// Marks a property that the container fills after construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class SimpleInjectProperty : Attribute
    {
    }
}
