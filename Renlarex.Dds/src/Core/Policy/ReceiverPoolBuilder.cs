/*
 * Editable copy of a ReceiverPool's thread settings, buffer size, buffer alignment and timestamp
 * flag, which Build turns back into a ReceiverPool.
 */
namespace Renlarex.Dds.Core.Policy
{
    public sealed class ReceiverPoolBuilder
    {
        public ReceiverPoolBuilder(ReceiverPool data)
        {
            this.Thread = data.Thread ;
            this.BufferSize = data.BufferSize ;
            this.BufferAlignment = data.BufferAlignment;
            this.IsTimestampEnabled = data.IsTimestampEnabled ;
        }

        internal ReceiverPoolBuilder()
        {
        }

        public ThreadSettings Thread { get; set; }

        public int BufferSize { get; set; }

        public int BufferAlignment { get; set; }

        /// <summary>
        /// Internal, so only this assembly can set the flag, yet the public constructor still
        /// copies it from the source policy.
        /// </summary>
        internal bool IsTimestampEnabled { get; set; }
        public ReceiverPool Build()
        {
            return new ReceiverPool(this) ;
        }
    }
}
