/*
 * Wraps the integer Order key of a BaseResult as a filter and converts between the two types. The
 * constructor copies Order out of a result, ToTransport builds a new BaseResult carrying only
 * Order, and the implicit operators call these, so either type can stand in for the other.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using System;

namespace DradeZa.Feed.ServiceContract
{
    public partial class BaseResultKeyFilter : ITransportTypeFilter<BaseResult>
    {
        #region Properties

        [Key]
        public int Order { get; set; }

        #endregion
    }

    public partial class BaseResultKeyFilter
    {
        #region Constructors

        public BaseResultKeyFilter()
        {
        }

        public BaseResultKeyFilter(BaseResult transport)
        {
            Order = transport.Order;
        }

        #endregion


        #region Convert to Transport

        /// <summary>
        /// Build the Transport from Properties
        /// </summary>
        public BaseResult ToTransport()
        {
            // Members other than Order keep the new result's initial values, so a round trip
            // through the filter drops them.
            BaseResult transport = new BaseResult();
            {
            transport.Order = Order;
            }
            return transport;
        }
        #endregion

        #region Operators
        public static implicit operator BaseResult(BaseResultKeyFilter filter)
        {
            return filter.ToTransport();
        }
        public static implicit operator BaseResultKeyFilter(BaseResult transport)
        {
            return new BaseResultKeyFilter(transport);
        }
    }
    #endregion
}
