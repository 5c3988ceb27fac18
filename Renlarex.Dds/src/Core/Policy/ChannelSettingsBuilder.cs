using System.Collections.Immutable;
using System.Linq;

using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents an editable instance of a <see cref="ChannelSettings"/>.
    /// </summary>
    public sealed class ChannelSettingsBuilder
    {
        /// <summary>
        /// Constructs an instance of
        /// <see cref="ChannelSettingsBuilder"/> from the specified
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The <see cref="ChannelSettings"/> to use.
        /// </param>
        public ChannelSettingsBuilder(ChannelSettings data)
        {
            // ToBuilder gives an editable copy of the multicast list, so changes here do not alter
            // the source ChannelSettings.
            this.MulticastSettings = data.MulticastSettings.ToBuilder();
            // The filter string is copied as is, so a null filter stays null.
            this.FilterExpression = data.FilterExpression;
            this.Priority = data.Priority;
        }

        /// <summary>
        /// The parameterless constructor leaves MulticastSettings and FilterExpression null and
        /// Priority at zero.
        /// </summary>
        internal ChannelSettingsBuilder()
        {
        }

        /// <summary>Gets or sets MulticastSettings.</summary>
        public ImmutableList<TransportMulticastSettings>.Builder MulticastSettings
        {
            get;
            set;
        }

        /// <summary>Gets or sets FilterExpression.</summary>
        public string FilterExpression
        {
            get;
            set;
        }

        /// <summary>Gets or sets Priority.</summary>
        public int Priority
        {
            get;
            set;
        }

        /// <summary>Builds a <see cref="ChannelSettings"/> from the data contained in this builder.</summary>
        public ChannelSettings Build() => new ChannelSettings(this);
    }
}
