/*
 * Binds QuamemexTimeCode to its plugin and to a lazily built dynamic type, and exposes one shared
 * support instance created through the environment's type support factory.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Quamemex time code
    /// </summary>
    public class QuamemexTimeCodeSupport : TypeSupport<QuamemexTimeCode>
    {
        public QuamemexTimeCodeSupport() : base(new QuamemexTimeCodePlugin(), new Lazy<DynamicType>(() => QuamemexTimeCodePlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// Set once during type initialization.
        /// </summary>
        public static QuamemexTimeCodeSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<QuamemexTimeCodeSupport, QuamemexTimeCode>();
    }
}
