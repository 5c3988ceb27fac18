/*
 * Reflects topic types into property descriptors, either for one type or for every type of a
 * service-contract assembly keyed by type. Each descriptor can point to a parent, so nested
 * properties form a chain that ends where Parent is null.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    public interface ITopicPropertiesHandler
    {
        IEnumerable<ITopicPropertyInfo> GetTopicProperties(Type topicType);
        IDictionary<Type, IEnumerable<ITopicPropertyInfo>> GetTopicProperties(Assembly serviceContractAssembly);
    }

    public interface ITopicPropertyInfo
    {
        ITopicPropertyInfo? Parent { get; }

        PropertyInfo PropertyInfo { get; }

        string GetPropertyName();
    }
}
