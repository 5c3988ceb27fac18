using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Key attributes for filtering instances of <see cref="BaseElement"/>.
    /// Use it as a template argument for <see cref="ScriDataSubscriber{TData}"/>
    /// and <see cref="ScriDataSubscriber{THistoricalData, TFilteredData}"/>
    /// to apply advanced filtering for incoming DDS messages.
    /// </summary>
    public class BaseElementKeyFilter : ITransportTypeFilter<BaseElement>
    {
        /// <summary>
        /// (Formerly TYPE) CUP, SESGRP, SPLIT(Time), INT(ermediate), BIB, ELABSTAT, ELABTXT, WIND, TIME, RANK, SPEED, POINTS, P/M, ABSDELAY, ...
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string Type { get; set; } = string.Empty;
        /// <summary>
        /// (Formerly CODE) Dependent on (TYPE). E. g.
        /// INT1.2, FINISH, BIB-flash, RTC-ELABSTAT-flash, RTC-ELABTXT-flash, WIND1, WIND2, P/M (represents 'your' and 'me').
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string Code { get; set; } = string.Empty;
        /// <summary>
        /// (Formerly POS) Position number (e.g. 1024 for INDIV, 256.8 or 0 for VIP container). Coded (leading zeros are replaced with spaces): 65536-746586
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(10)]
        public string Pos { get; set; } = string.Empty;
        /// <summary>
        /// All three key fields start as empty strings, never null.
        /// </summary>
        public BaseElementKeyFilter()
        {
        }

        /// <summary>
        /// Copies the three key fields together, since Type, Code and Pos jointly form the key and
        /// one alone does not pick an element.
        /// </summary>
        public BaseElementKeyFilter(BaseElement transport)
        {
            Type = transport.Type;
            Code = transport.Code;
            Pos = transport.Pos;
        }

        /// <summary>
        /// Sets Type, Code and Pos on a fresh BaseElement; any other fields keep their defaults, so
        /// the result only fits matching by key.
        /// </summary>
        public BaseElement ToTransport()
        {
            var result = new BaseElement();
            result.Type = Type;
            result.Code = Code;
            result.Pos = Pos;
            return result;
        }

        public static implicit operator BaseElement(BaseElementKeyFilter filter) => filter.ToTransport();
        /// <summary>
        /// Reading a null BaseElement throws in the constructor; callers must pass a message.
        /// </summary>
        public static implicit operator BaseElementKeyFilter(BaseElement transport) => new BaseElementKeyFilter(transport);

    }
}
