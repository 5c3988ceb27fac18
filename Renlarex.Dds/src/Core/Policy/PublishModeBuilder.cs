/*
 * Mutable builder for a PublishMode value. The public constructor copies Kind, FlowControllerName
 * and Priority from an existing instance, callers then change the settable properties, and Build
 * passes the builder to the PublishMode constructor.
 */
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Renlarex.Dds.Core.Status;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class PublishModeBuilder
    {
        public PublishModeBuilder(PublishMode data)
        {
            this.Kind = data.Kind;
            this.FlowControllerName = data.FlowControllerName;
            this.Priority = data.Priority;
        }

        internal PublishModeBuilder()
        {
        }

        public PublishModeKind Kind { get; set; }

        public String FlowControllerName { get; set; }

        public int Priority { get; set; }

        public PublishMode Build()
        {
            return new PublishMode(this);
        }
    }
}
