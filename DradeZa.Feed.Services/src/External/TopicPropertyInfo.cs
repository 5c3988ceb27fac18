namespace DradeZa.Feed.Services.External
{
    using System.Collections.Generic;
    using System.Reflection;

    using DradeZa.Feed.Infrastructure.Interfaces;

    /// <summary>
    /// TopicPropertyInfo.
    /// </summary>
    /// <seealso cref="ITopicPropertyInfo"/>
    internal class TopicPropertyInfo : ITopicPropertyInfo
    {
        /// <summary>
        /// Parent property info, null for root properties.
        /// </summary>
        public ITopicPropertyInfo Parent { get; set; }

        /// <summary>
        /// Property info of DLR service contract
        /// </summary>
        public PropertyInfo PropertyInfo { get; set; }

        /// <summary>
        /// Gets the property name with complete path for nested elements.
        /// e.g. "Parent.Child.Element"
        /// </summary>
        /// <returns>
        /// Property name.
        /// </returns>
        public string GetPropertyName()
        {
            // Walks from this node up to the root; the stack reverses the order so the root name
            // comes first, e.g. Child under Parent gives "Parent.Child".
            ITopicPropertyInfo currentPropertyInfo = this;
            var propNameStack = new Stack<string>();
            do
            {
                propNameStack.Push(currentPropertyInfo.PropertyInfo.Name);
                currentPropertyInfo = currentPropertyInfo.Parent;
            }
            while (currentPropertyInfo != null);

            return string.Join(".", propNameStack.ToArray());
        }

        public override string ToString()
        {
            // GetPropertyName never returns null, because string.Join yields a string; the
            // fallback does not change the result.
            return GetPropertyName() ?? "";
        }
    }
}
