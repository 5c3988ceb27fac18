/*
 * Base configuration for remote commands: a settable topic name and a multicast group that is -1
 * until set; both are virtual so subclasses can override them.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public abstract class RemoteCommandConfig : IRemoteCommandConfig
    {
        private int _multicastGroup = -1;

        public virtual string TopicName { get; set; }

        public virtual Int32 MulticastGroup
        {
            get
            {
                return _multicastGroup;
            }
            set
            {
                _multicastGroup = value;
            }
        }
    }
}
