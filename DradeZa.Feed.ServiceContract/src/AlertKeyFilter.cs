/*
 * Wraps the AlertId key of an Alert as a filter, converting to and from the transport by copying
 * that one field in the constructor, ToTransport and the implicit casts.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class AlertKeyFilter : ITransportTypeFilter<Alert>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public System.String AlertId { get; set; } = String.Empty;

        public AlertKeyFilter() { }

        public AlertKeyFilter(Alert transport)
        {
            AlertId = transport.AlertId;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Alert"/> that is populated with the values from this filter. 
        /// </summary>
        public Alert ToTransport()
        {
            Alert result = new Alert();
            result.AlertId = this.AlertId;
            return result;
        }

        public static implicit operator Alert(AlertKeyFilter filter)
        {
            // A null filter cast to Alert throws NullReferenceException here, because the cast
            // calls an instance method on it.
            return filter.ToTransport();
        }

        public static implicit operator AlertKeyFilter(Alert transport)
        {
            return new AlertKeyFilter(transport);
        }
    }
}
