/*
 * Declares a sealed TopicQuery class with no fields, methods or explicit constructors.
 */
using System;
using GenericHelpers = Renlarex.Dds.Core.GenericHelpers;
using Nullable = Renlarex.Utility.Nullable;
using MaybeNullAttribute = Renlarex.Utility.MaybeNullAttribute;

using Renlarex.Dds.Topics;
using Omg.Dds.Core;

namespace Renlarex.Dds.Subscription
{
    public sealed class TopicQuery
    {
    }
}
