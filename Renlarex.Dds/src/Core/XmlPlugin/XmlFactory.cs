using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;

namespace Renlarex.Dds.Core.XmlPlugin
{
    /// <summary>
    /// A class that allows to create DDS entities from XML configurations.
    /// </summary>
    internal class FactoryPlugin : IFactoryPlugin
    {
        /// <summary>
        /// The registry of types.
        /// </summary>
        public TypeRegistry TypeRegistry { get; } = new TypeRegistry();

        /// <inheritdoc cref="IFactoryPlugin.CreateContentFilteredTopic" />
        public AnyContentFilteredTopic CreateContentFilteredTopic(DomainParticipant participant, string name,
            IAnyTopic relatedTopic, Filter filter)
        {
            return participant.CreateContentFilteredTopic(name, relatedTopic, filter);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreateDataReader" />
        public AnyDataReader CreateDataReader(Subscriber subscriber, ITopicDescription topicDescription,
            DataReaderQos qos)
        {
            return subscriber.CreateDataReader(topicDescription, qos);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreateDataWriter" />
        public AnyDataWriter CreateDataWriter(Publisher publisher, IAnyTopic topic, DataWriterQos qos)
        {
            return publisher.CreateDataWriter(topic, qos);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreateParticipant" />
        public DomainParticipant CreateParticipant(int domainId, DomainParticipantQos qos)
        {
            // Participants come from the process-wide factory instance, not from this plugin.
            return DomainParticipantFactory.Instance.CreateParticipant(domainId, qos);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreatePublisher" />
        public Publisher CreatePublisher(DomainParticipant participant, PublisherQos qos)
        {
            return participant.CreatePublisher(qos);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreateSubscriber" />
        public Subscriber CreateSubscriber(DomainParticipant participant, SubscriberQos qos)
        {
            return participant.CreateSubscriber(qos);
        }

        /// <inheritdoc cref="IFactoryPlugin.CreateTopic" />
        public IAnyTopic CreateTopic(DomainParticipant participant, string topicName, string typeName)
        {
            // Types registered in code are looked up first, so they win over an XML type with the
            // same name.
            var type = TypeRegistry.FindType(typeName);
            if (type != null)
            {
                return participant.CreateTopic(topicName, type);
            }

            // Falls back to a type that the participant already knows by name, such as one defined
            // in XML.
            var dynamicType = participant.GetDynamicType(typeName);
            if (dynamicType != null)
            {
                return participant.CreateTopic(topicName, dynamicType);
            }

            // Thrown only when neither lookup finds the name.
            throw new Omg.Dds.Core.PreconditionNotMetException($"The type '{typeName}' cannot be found. Register it in the DomainParticipantFactory or define it in XML");
        }

        /// <inheritdoc cref="IFactoryPlugin.DeleteParticipant" />
        public void DeleteParticipant(DomainParticipant participant)
        {
            // Deleting a participant here simply means disposing it.
            participant.Dispose();
        }

        /// <inheritdoc cref="IFactoryPlugin.GetImplicitPublisher" />
        public Publisher GetImplicitPublisher(DomainParticipant participant)
        {
            return participant.ImplicitPublisher;
        }

        /// <inheritdoc cref="IFactoryPlugin.GetImplicitSubscriber" />
        public Subscriber GetImplicitSubscriber(DomainParticipant participant)
        {
            return participant.ImplicitSubscriber;
        }
    }

    /// <summary>
    /// A lookup mechanism for types linking them to their XML name.
    /// </summary>
    internal class TypeRegistry
    {
        /// <summary>
        /// Register a type mapping.
        /// </summary>
        /// <typeparam name="T">The type.</typeparam>
        /// <param name="name">The type name (as used in the XML file).</param>
        public void RegisterType<T>(string name)
        {
            // Registering the same name again replaces the earlier mapping.
            registeredTypes[name] = typeof(T);
        }

        /// <summary>
        /// Register a namespace containing types.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="name">The namespace.</param>
        public void RegisterNamespace(Assembly assembly, string name)
        {
            // Duplicates are kept, and the bag gives no order, so which namespace is searched
            // first is not fixed.
            registeredNamespaces.Add((assembly, name));
        }

        /// <summary>
        /// Find a type by name.
        /// </summary>
        /// <param name="name">The XML name to search.</param>
        /// <returns>The associated type.</returns>
        [return: Renlarex.Utility.MaybeNull]
        public Type FindType(string name)
        {
            // Exact mappings are checked before any namespace scan.
            if (registeredTypes.TryGetValue(name, out var type))
                return type;

            foreach (var (assembly, ns) in registeredNamespaces)
            {
                // The namespace match is by prefix, so "A.B" also matches "A.BC"; a type with no
                // namespace matches only an empty prefix.
                var types = assembly.GetTypes().Where(
                    t => t.Name == name && (t.Namespace ?? string.Empty).StartsWith(ns));
                // Takes the first match; each call reloads every type from the assembly, so
                // lookups can be costly.
                if (types.Any())
                    return types.First();
            }

            // Null means no mapping and no namespace match, so the caller moves on to dynamic
            // types.
            return null;
        }

        private readonly ConcurrentDictionary<string, Type> registeredTypes = new ConcurrentDictionary<string, Type>();
        private readonly ConcurrentBag<(Assembly assembly, string @namespace)> registeredNamespaces = new ConcurrentBag<(Assembly, string)>();
    }
}
