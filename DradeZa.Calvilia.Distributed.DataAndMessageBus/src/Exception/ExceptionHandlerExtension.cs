using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface;
using DradeZa.Calvilia.Base.ExceptionHandling.Interface.Context;
using Omg.Dds.Core;
using Renlarex.Dds.Core;
using Renlarex.Dds.Domain;
using Renlarex.Dds.Publication;
using Renlarex.Dds.Subscription;
using Renlarex.Dds.Topics;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Exception
{
    using Publisher = Renlarex.Dds.Publication.Publisher;
    using Subscriber = Renlarex.Dds.Subscription.Subscriber;

    /// <summary>
    /// Extension class for <see cref="IExceptionHandler"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal static class ExceptionHandlerExtension
    {
        /// <summary>
        /// Returns a new BusNetworkException holding the handler's shielded exception data, so
        /// callers see a uniform exception type whatever the handler produces.
        /// </summary>
        private static BusNetworkException CaptureAsErrorAndShieldDdsException(this IExceptionHandler handler,
            String sanitizedMessage, System.Exception exception, DdsExceptionContext context)
        {
            var applicationException =
                handler.CaptureAsErrorAndShield(sanitizedMessage, exception, context);

            var exUpdated = new BusNetworkException(context, sanitizedMessage);
            foreach (Object key in applicationException.Data.Keys)
            {
                exUpdated.Data.Add(key, applicationException.Data[key]);
            }

            return exUpdated;
        }

        [SuppressMessage("Microsoft.Reliability", "CR_EXCEPTION_RECOVERABILITY", Justification = "Goal of this method is to find as many as possible exceptions in the context that will help for failure diagnosis.")]
        private static DdsExceptionContext GetEntityContext(Entity entity)
        {        
            if (entity is AnyDataReader reader)
            {
                Subscriber subscriber = reader.Subscriber;
                DomainParticipant participant = subscriber.DomainParticipant;
                return new DdsExceptionContext(participant.Qos.ParticipantName.Name, participant.DomainId,
                    entity, reader.TopicDescription.Name);
            }

            if (entity is Subscriber subscriber1)
            {
                DomainParticipant participant = subscriber1.DomainParticipant;
                return new DdsExceptionContext(participant.Qos.ParticipantName.Name,
                    participant.DomainId, entity);
            }

            if (entity is AnyDataWriter anyDataWriter)
            {
                Publisher publisher = anyDataWriter.Publisher;
                DomainParticipant participant = publisher.DomainParticipant;
                return new DdsExceptionContext(participant.Qos.ParticipantName.Name, participant.DomainId,
                    entity, anyDataWriter.TopicUntyped.Name);
            }
            
            if (entity is Publisher publisher1)
            {
                DomainParticipant participant = publisher1.DomainParticipant;
                return new DdsExceptionContext(participant.Qos.ParticipantName.Name, participant.DomainId, entity);
            }
            
            if (entity is IAnyTopic topic)
            {
                DomainParticipant participant = topic.DomainParticipant;
                // The entity and topic name are left out for topics, so the message stops at the
                // domain id.
                return new DdsExceptionContext(participant.Qos.ParticipantName.Name, participant.DomainId);
            }
            
            if (entity is DomainParticipant participant1)
            {
                return new DdsExceptionContext(participant1.Qos.ParticipantName.Name,
                    participant1.DomainId, entity);
            }

            return new DdsExceptionContext("Unknown", -1);
        }
        
        /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <param name="handler">Handler extension method.</param>
        /// <param name="method">Action to be performed on entity.</param>
        /// <param name="entity">The DDS entity.</param>
        /// <param name="ddsAction">The dds action.</param>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method, Entity entity,
            Action ddsAction)
        {
            DoWrapAndRethrowDdsException(handler, ddsAction, method, () => GetEntityContext(entity));
        }

         /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method,
            String busManagerName,
            Int32 busDomainId, Entity entity, String topic, Action ddsAction)
        {
            DoWrapAndRethrowDdsException(handler, ddsAction, method,
                () => new DdsExceptionContext(busManagerName, busDomainId, entity, topic));
        }
        
        /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method,
            BusNetworkManager manager, Entity entity, String topic, Action ddsAction)
        {
            // Fallbacks keep the wrapper working when the manager throws because it is
            // uninitialized or disposed; a null manager instead makes the property read throw a
            // NullReferenceException, which this catch does not handle.
            String busManagerName = "unknown";
            Int32 busDomainId = 0;
            try
            {
                busManagerName = manager.ManagerName;
                busDomainId = manager.BusDomainId;
            }
            catch (InvalidOperationException exception)
            {
                manager?.loggingManager?.CalviliaFrameworkLoggingApplicationHandler.Error(exception,
                    "BusNetworkManager is not initialized or is disposed. See inner exception.");
            }
            
            DoWrapAndRethrowDdsException(handler, ddsAction, method,
                () => new DdsExceptionContext(busManagerName, busDomainId, entity, topic));
        }

        /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <param name="handler">Handler extension method.</param>
        /// <param name="method">Action to be performed on entity.</param>
        /// <param name="busManagerName">Bus network manager name.</param>
        /// <param name="busDomainId">Bus domain identity.</param>
        /// <param name="entity">The DDS entity.</param>
        /// <param name="ddsAction">The dds action.</param>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method,
            String busManagerName,
            Int32 busDomainId, Entity entity, Action ddsAction)
        {
            DoWrapAndRethrowDdsException(handler, ddsAction, method,
                () => new DdsExceptionContext(busManagerName, busDomainId, entity));
        }

        /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <param name="handler">Handler extension method.</param>
        /// <param name="method">Action to be performed on entity.</param>
        /// <param name="busManagerName">Bus network manager name.</param>
        /// <param name="busDomainId">Bus domain identity.</param>
        /// <param name="ddsAction">The dds action.</param>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method,
            String busManagerName,
            Int32 busDomainId, Action ddsAction)
        {
            DoWrapAndRethrowDdsException(handler, ddsAction, method,
                () => new DdsExceptionContext(busManagerName, busDomainId));
        }

        /// <summary>
        /// Wraps and rethrows DDS exceptions into a more generic application level exception defined in the application framework.
        /// </summary>
        /// <param name="handler">Handler extension method.</param>
        /// <param name="method">Action to be performed on entity.</param>
        /// <param name="busManagerName">Bus network manager name.</param>
        /// <param name="ddsAction">The dds action.</param>
        /// <exception cref="ICalviliaApplicationException">A custom exception decorator for sanitized user messages.</exception>
        internal static void WrapAndRethrowDdsExceptions(this IExceptionHandler handler,
            String method,
            String busManagerName,
            Action ddsAction)
        {
            DoWrapAndRethrowDdsException(handler, ddsAction, method,
                () => new DdsExceptionContext(busManagerName));
        }

        /// <summary>
        /// The context is built lazily, only after a DDS exception, so a successful call never
        /// queries entities.
        /// </summary>
        private static void DoWrapAndRethrowDdsException(this IExceptionHandler handler,
            Action ddsAction,
            String method,
            System.Func<DdsExceptionContext> contextRetriever)
        {
            try
            {
                ddsAction();
            }
            catch (NotAllowedBySecurityException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because the operation ran out of the resources needed to complete.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (NotEnabledException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because the operation was called on an Entity that is not enabled.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (OutOfResourcesException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because the operation was called under improper circumstances.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (PreconditionNotMetException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because the system is not in the expected state when the function is called, or the parameter itself is not in the expected state when the function is called.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (ImmutablePolicyException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because application attempted to modify an immutable QoS policy.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (InconsistentPolicyException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} because application specified a set of QoS policies that are not consistent with each other.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
            catch (DdsException nabsEx)
            {
                var context = contextRetriever();
                String sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "{0} due to an unspecific dds error.",
                    GetSanitizedMessage(context, method));
                throw handler.CaptureAsErrorAndShieldDdsException(sanitizedMessage, nabsEx, context);
            }
        }

        /// <summary>
        /// Returns an empty string when the context or its manager name is blank, so the reason
        /// sentences then start with "because".
        /// </summary>
        internal static String GetSanitizedMessage(this DdsExceptionContext context,
            String method)
        {
            String sanitizedMessage = String.Empty;
            if (!String.IsNullOrWhiteSpace(context?.busManagerName))
            {
                sanitizedMessage = String.Format(CultureInfo.InvariantCulture,
                    "Bus Network Manager {0}", context.busManagerName);
                // The topic is shown only with a valid domain id, for example "Bus Network Manager
                // A - Domain Id 0 - Linked Topic T: DDS call of m failed ".
                if (context.domainId > -1)
                {
                    sanitizedMessage += String.Format(CultureInfo.InvariantCulture,
                        " - Domain Id {0}",
                        context.domainId);
                    if (!String.IsNullOrWhiteSpace(context.topicName))
                    {
                        sanitizedMessage +=
                            String.Format(CultureInfo.InvariantCulture, " - Linked Topic {0}", context.topicName);
                    }
                }

                sanitizedMessage += String.Format(CultureInfo.InvariantCulture, ": DDS ");

                if (context.ddsEntity != null)
                {
                    sanitizedMessage +=
                        String.Format(CultureInfo.InvariantCulture, "Entity {0} ", context.ddsEntity);
                }

                // The method name is joined into the format string, so a brace in it makes
                // String.Format throw a FormatException.
                sanitizedMessage +=
                    String.Format(CultureInfo.InvariantCulture, "call of " + method + " failed ");
            }

            return sanitizedMessage;
        }
    }
}
