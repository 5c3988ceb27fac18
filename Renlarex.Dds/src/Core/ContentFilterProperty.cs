/*
 * Holds an immutable managed snapshot of a native content-filter description: the filtered topic
 * name, the related topic name, the filter class, the expression and its parameters. The internal
 * constructor copies every native field, including the parameter sequence, into managed strings
 * and an ImmutableList, so the object owns no native memory. Equality is by value, and the
 * parameter order counts. The hash is coarser than equality, but it stays consistent with it.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using System.Collections.Immutable;
using System.Linq;
using Generated = Renlarex.Dds.NativeInterface.Generated;
using Helpers = Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Information about a <see cref="ContentFilteredTopic{TData}"/> or
    /// <see cref="MultiChannelDataWriter{TData}"/>.
    /// </summary>
    /// <remarks>
    /// Topics:
    ///
    /// * <see cref="ContentFilteredTopic{TData}"/>
    /// * <see cref="MultiChannelDataWriter{TData}"/>
    /// </remarks>
    public class ContentFilterProperty : IEquatable<ContentFilterProperty>
    {
        /// <summary>
        /// Name of the <see cref="ContentFilteredTopic{TData}"/> or
        /// <see cref="MultiChannelDataWriter{TData}"/>.
        /// </summary>
        public string ContentFilterTopicName { get; }

        /// <summary>
        /// Name of the related <see cref="Topic{TData}"/>.
        /// </summary>
        public string RelatedTopicName { get; }

        /// <summary>
        /// Name of the content filter class.
        /// </summary>
        public string FilterClassName { get; }

        /// <summary>
        /// Expression to filter the data.
        /// </summary>
        public string FilterExpression { get; }

        /// <summary>
        /// Parameters to the filter expression.
        /// </summary>
        public ImmutableList<string> ExpressionParameters { get; }

        internal
        ContentFilterProperty(ref Generated::DDS_ContentFilterProperty_t native)
        {
            this.ContentFilterTopicName = Helpers::StringHelper.FromNative(native.content_filter_topic_name);
            this.RelatedTopicName = Helpers::StringHelper.FromNative(native.related_topic_name);
            this.FilterClassName = Helpers::StringHelper.FromNative(native.filter_class_name);
            this.FilterExpression = Helpers::StringHelper.FromNative(native.filter_expression);
            // The native string sequence is converted and frozen into an ImmutableList, so callers
            // cannot add, remove or reorder parameters afterwards.
            this.ExpressionParameters = Helpers::CStringSeq.FromNative(ref native.expression_parameters).ToImmutableList();
        }

        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.ContentFilterTopicName);
            hash.Add(this.RelatedTopicName);
            hash.Add(this.FilterClassName);
            hash.Add(this.FilterExpression);
            // Only the parameter count goes into the hash, not the parameter values. Equal
            // instances always have equal counts, so the contract with Equals holds. Instances
            // whose parameters differ only in value, such as ["1"] versus ["2"], hash alike, and
            // Equals still tells them apart.
            hash.Add(this.ExpressionParameters.Count);
            return hash.ToHashCode();
        }

        /// <summary>
        /// A null argument or one of another type becomes null through `as`, and the typed overload
        /// returns false for it.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as ContentFilterProperty);
        }

        public bool Equals(ContentFilterProperty other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // String `==` compares by value. SequenceEqual checks the parameters element by
            // element in order, so ["a","b"] and ["b","a"] are not equal, and lists of different
            // lengths are unequal as well.
            return this.ContentFilterTopicName == other.ContentFilterTopicName
                && this.RelatedTopicName == other.RelatedTopicName
                && this.FilterClassName == other.FilterClassName
                && this.FilterExpression == other.FilterExpression
                && Enumerable.SequenceEqual(this.ExpressionParameters, other.ExpressionParameters);
        }
    }
}
