/*
 * Keeps just the WindDirectionId of a WindDirection for filtering by key. The transport
 * constructor copies it in and ToTransport copies it out into a new object, with the implicit
 * operators built on those two members.
 */
namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class WindDirectionKeyFilter : ITransportTypeFilter<WindDirection>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public string WindDirectionId { get; set; } = string.Empty;

        public WindDirectionKeyFilter()
        {
        }
        
        public WindDirectionKeyFilter(WindDirection transport)
        {
            this.WindDirectionId = transport.WindDirectionId;
        }
        public WindDirection ToTransport()
        {
            // Only WindDirectionId is copied, so turning a full WindDirection into a filter and
            // back loses the values of its other fields.
            var transport = new WindDirection();
            
            transport.WindDirectionId = this.WindDirectionId;
            return transport;
        }
        public static implicit operator WindDirection(WindDirectionKeyFilter filter)
        {
            return filter.ToTransport();
        }
        public static implicit operator WindDirectionKeyFilter(WindDirection transport)
        {
            return new WindDirectionKeyFilter(transport);
        }
        
    }
}
