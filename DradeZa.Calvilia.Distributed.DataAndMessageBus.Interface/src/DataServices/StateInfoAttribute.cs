using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.DataServices
{
    /// <summary>
    /// Marks a transport type as state information (its last value per instance is kept); it carries
    /// no data and is read by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StateInfoAttribute : Attribute
    {
    }
}
