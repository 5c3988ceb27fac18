/*
 * Represents the key of a BaseExtension as four strings, Type, Code, Pos and Unit, so it can act
 * as that transport's filter. The constructor and the implicit conversion from BaseExtension copy
 * these keys in. ToTransport and the reverse conversion build a fresh BaseExtension that holds
 * only these keys.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseExtensionKeyFilter : ITransportTypeFilter<BaseExtension>
    {
        [Key, Bound(20)] public string Type { get; set; } = string.Empty;

        [Key, Bound(20)] public string Code { get; set; } = string.Empty;

        [Key, Bound(10)] public string Pos { get; set; } = string.Empty;

        [Key, Bound(6)] public string Unit { get; set; } = string.Empty;

        public BaseExtensionKeyFilter()
        {
        }

        /// <summary>
        /// A null transport throws here. A null key on the transport replaces the empty-string
        /// default.
        /// </summary>
        public BaseExtensionKeyFilter(BaseExtension transport)
        {
            Type = transport.Type;
            Code = transport.Code;
            Pos = transport.Pos;
            Unit = transport.Unit;
        }

        public BaseExtension ToTransport() => new BaseExtension
        {
            Type = Type,
            Code = Code,
            Pos = Pos,
            Unit = Unit
        };

        public static implicit operator BaseExtension(BaseExtensionKeyFilter filter) => filter.ToTransport();

        public static implicit operator BaseExtensionKeyFilter(BaseExtension transport) =>
            new BaseExtensionKeyFilter(transport);
    }
}
