/*
 * Records one step of a walk through nested data: the transport object reached and the property
 * used to reach it.
 */
using System;
using System.Reflection;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Validator.Infrastructure.Model
{
    public class RecursionLevel
    {
        public RecursionLevel(IDataTransportType type, PropertyInfo property)
        {
            Type = type;
            PropertyInfo = property;
        }
        
        public IDataTransportType Type { get; }

        public PropertyInfo PropertyInfo { get; }

        public override string ToString()
        {
            // Either part may be null, and a null part concatenates as empty. For example, a null
            // property gives the type name followed by a trailing dot.
            return Type?.GetType().Name + "." + PropertyInfo?.Name;
        }
    }
}
