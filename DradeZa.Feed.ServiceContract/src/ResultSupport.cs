/*
 * Type support for Result, joining its plugin with a dynamic type built on first use and exposing
 * one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Result
    /// </summary>
    public class ResultSupport : TypeSupport<Result>
    {
        public ResultSupport() : base(new ResultPlugin(), new Lazy<DynamicType>(() => ResultPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Created once during type initialization.
        /// </summary>
        public static ResultSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ResultSupport, Result>();
    }
}
