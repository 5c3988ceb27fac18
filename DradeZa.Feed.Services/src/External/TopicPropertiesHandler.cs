namespace DradeZa.Feed.Services.External
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using EnsureThat;

    using SimpleInjector;

    using DradeZa.Feed.Infrastructure.Interfaces;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    /// <summary>
    /// TopicPropertiesHandler.
    /// </summary>
    /// <seealso cref="ITopicPropertiesHandler"/>
    public class TopicPropertiesHandler : ITopicPropertiesHandler
    {
        #region Fields
        /// <summary>
        /// The _ordering resolver.
        /// </summary>
        private readonly Func<IReflect, IEnumerable<PropertyInfo>> _orderingResolver;
        #endregion Fields

        #region Constructor

        /// <summary>
        /// Constructs a instance of the <see cref="TopicPropertiesHandler" /> class.
        /// </summary>
        /// <param name="orderingResolver">
        /// Function to resolve the order of the topic properties.
        /// </param>
        /// <remarks>
        /// If the orderingResolver function is not defined then the
        /// public instance properties are used in reflection order.
        /// </remarks>
        public TopicPropertiesHandler(Func<IReflect, IEnumerable<PropertyInfo>> orderingResolver = null)
        {
            // The resolver receives IReflect, so a custom one can order or filter properties; the
            // default uses reflection order, which is not guaranteed stable.
            _orderingResolver = orderingResolver ?? (type => type.GetProperties(BindingFlags.Instance | BindingFlags.Public));
        }
        #endregion Constructor

        #region Public methods

        /// <summary>
        /// Gets the topic properties for given transport type.
        /// </summary>
        /// <param name="topicType">The transport type.</param>
        /// <returns>Topic properties.</returns>
        public IEnumerable<ITopicPropertyInfo> GetTopicProperties(Type topicType)
        {
            Ensure.That(topicType, "topicType").IsNotNull();

            // Only a direct interface match counts, so the type must implement IDataTransportType
            // itself or through its base types.
            if (!topicType.GetInterfaces().Any(p => p == typeof(IDataTransportType)))
            {
                throw new ArgumentException("Type must be a transport type.", "topicType");
            }

            // Level 0 and a null parent mark the root; the result is lazy, so the depth check and
            // reflection run only when enumerated.
            return GetProperties(0, null, topicType);
        }

        /// <summary>
        /// Gets the topic properties for given service contract assembly.
        /// </summary>
        /// <param name="serviceContractAssembly">
        /// The service contract assembly.
        /// </param>
        /// <returns>
        /// Topic properties.
        /// </returns>
        public IDictionary<Type, IEnumerable<ITopicPropertyInfo>> GetTopicProperties(Assembly serviceContractAssembly)
        {
            // ToDictionary evaluates nothing deep here; each value stays a lazy sequence that
            // re-walks the type on every enumeration.
            return
                serviceContractAssembly.GetExportedTypes()
                    .Where(p => p.GetInterfaces().Any(q => q == typeof(IDataTransportType)))
                    .ToDictionary(topicType => topicType, GetTopicProperties);
        }
        #endregion Public methods

        #region Private methods

        /// <summary>
        /// Gets the properties recursively
        /// </summary>
        /// <param name="level">Current recursion level (root==0)</param>
        /// <param name="parent">Parent property info object.</param>
        /// <param name="topicType">Message type.</param>
        /// <returns>
        /// Properties as linked list.
        /// </returns>
        private IEnumerable<ITopicPropertyInfo> GetProperties(int level, ITopicPropertyInfo parent, IReflect topicType)
        {
            // Caps nesting at 16 levels; a transport type that contains itself would otherwise
            // recurse without end, and fails here when enumerated.
            Ensure.That(level, "level").IsLt(16);

            foreach (var propertyInfo in _orderingResolver(topicType).Where(p => !IsBlackListProperty(p)))
            {
                var propertyTopicInfo = new TopicPropertyInfo
                                            {
                                                PropertyInfo = propertyInfo,
                                                Parent = parent
                                            };

                // A parent is yielded before its children, giving a depth-first pre-order list
                // such as A, A.B, A.C, D.
                yield return propertyTopicInfo;

                // Only properties whose type, or single generic argument, is a transport type are
                // descended into.
                var propertyNode = GetNodePropertyType(propertyInfo.PropertyType);

                if (propertyNode != null)
                {
                    // Yield subsequent properties
                    foreach (var prop in GetProperties(level + 1, propertyTopicInfo, propertyNode))
                    {
                        yield return prop;
                    }
                }
            }
        }

        private Type GetNodePropertyType(Type propertyType)
        {
            // Unwraps one-argument generics such as List of X or Nullable of X, repeatedly, so
            // List of List of X resolves to X; two-argument generics like dictionaries are not
            // walked.
            if (propertyType.GenericTypeArguments.Length == 1)
            {
                return GetNodePropertyType(propertyType.GenericTypeArguments[0]);
            }

            if (propertyType.GetInterfaces().Any(p => p == typeof(IDataTransportType)))
            {
                return propertyType;
            }

            return default(Type);
        }

        private bool IsBlackListProperty(PropertyInfo property)
        {
            // Matching is a case-insensitive prefix test, so any property whose name begins with
            // one of these names is also skipped.
            string[] blackList = { "StdkSampleInfo", "StdkInstanceHandle" };
            return blackList.Any(p => property.Name.StartsWith(p, StringComparison.InvariantCultureIgnoreCase));
        }
        #endregion Private methods
    }
}
