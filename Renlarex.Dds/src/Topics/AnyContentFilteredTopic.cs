using System.Collections.Generic;
using Renlarex.Dds.Domain;
using Renlarex.Dds.NativeInterface.Topics;
using Renlarex.Dds.Subscription;
using Omg.Dds.Content;
using Omg.Dds.Core.Status;

namespace Renlarex.Dds.Topics
{
    /// <summary>
    /// Content filtered topic with any type.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Content filtered topics can be used to filter the incoming data to a
    /// <see cref="DataReader{T}"/> rather than relying on filtering the data in
    /// the application. The idea is similar to a Content-based subscription
    /// used in traditional messaging systems. The <see cref="DataReader{T}"/>
    /// associated with a <see cref="ContentFilteredTopic"/> only receives
    /// samples that match the criteria set by the filter.
    /// </para>
    /// <para>
    /// Content filtered topics allow filters to be expressed using familiar
    /// SQL-like queries. The SQL filters are expressions that have a similar
    /// meaning as a WHERE clause in an SQL statement. An SQL ‘query’ specifies
    /// the desired fields of the data input. An SQL ‘filter’ specifies the WHERE
    /// clause which must evaluate to TRUE in order for the data to be relayed to
    /// the reader.
    /// </para>
    /// </remarks>
    /// <seealso cref="ContentFilteredTopic{T}"/>
    public abstract class AnyContentFilteredTopic : ITopicDescription, System.IDisposable
    {
        /// <summary>
        /// Holds the name, type name and participant; filter state lives only in Native.
        /// </summary>
        private protected TopicDescription topicDescription;

        private protected AnyContentFilteredTopic(
            TopicDescription topicDescriptionImpl)
        {
            this.topicDescription = topicDescriptionImpl;
        }

        /// <inheritdoc />
        public string Name
        {
            get
            {
                return topicDescription.Name;
            }
        }

        /// <inheritdoc />
        public string TypeName
        {
            get
            {
                return topicDescription.TypeName;
            }
        }

        /// <inheritdoc />
        public DomainParticipant DomainParticipant
        {
            get
            {
                return topicDescription.DomainParticipant;
            }
        }

        /// <summary>
        /// Expression for filtering data.
        /// </summary>
        public string FilterExpression
        {
            get
            {
                // Read from the native entity on every call, so it reflects the latest expression
                // set through Filter.
                return Native.FilterExpression;
            }
        }

        /// <summary>
        /// SQL parameters that populate an SQL expression.
        /// </summary>
        /// <seealso cref="FilterExpression"/>
        public IEnumerable<string> FilterParameters
        {
            get
            {
                return Native.FilterParameters;
            }

            set
            {
                // Replaces the parameters while keeping the current expression.
                Native.FilterParameters = value;
            }
        }

        /// <summary>
        /// Set the filter of this. Returns the expression and its parameters.
        /// </summary>
        /// <remarks>
        /// Sets the filter expression and parameters used for content filtering.
        ///
        /// As long as the expression given satisfies the SQL syntax, the new
        /// expression will be accepted and this operation will succeed. This
        /// validation can occur even before the operation is called.
        ///
        /// If the expression is valid, then the expression will be installed.
        /// The old filter will be removed, and replaced with the new one. Since
        /// there is no relation between the old and new filters, they will be
        /// processed independently. In other words, the <see cref="DataReader{T}"/>
        /// will receive all samples that match either expression, even if they do
        /// not match both.
        ///
        /// If the expression is not valid, then the operation will fail and the
        /// old expression remains unaffected.
        /// </remarks>
        public Filter Filter
        {
            get
            {
                // Builds a new Filter snapshot on each get, from two separate native reads.
                // Changing the returned object does not change this topic; assign it back through
                // the setter instead.
                return new Filter(FilterExpression, FilterParameters);
            }
            set
            {
                // Expression and parameters are passed together so the native side can check the
                // expression against the new parameters in one step. Only Expression and
                // Parameters are applied here; the filter name given at construction is not
                // changed by this setter.
                Native.SetExpression(value.Expression, value.Parameters);
            }
        }

        /// <inheritdoc />
        public bool Disposed { get; private set; }

        /// <summary>
        /// Appends an individual SQL parameter to the list of expression values.
        /// </summary>
        /// <param name="index">The 0-based index of the parameter.</param>
        /// <param name="value">The value to append.</param>
        /// <remarks>
        /// Modifies the reader's filter expression parameters. These parameter
        /// values will replace a placeholder of the form 'n' in the expression
        /// string, where n is a character representation of the parameter's index.
        ///
        /// The to-be-appended value ‘value’ may not contain quotes (‘’).
        /// </remarks>
        public void AppendToExpressionParameter(
            int index,
            string value)
        {
            // The index selects which expression parameter the value is added to.
            Native.AppendToExpressionParameter(
                index,
                value);
        }

        /// <summary>
        /// Removes a single element from the list of expression parameters.
        /// </summary>
        /// <param name="index">The 0-based index of the parameter.</param>
        /// <param name="value">The value to remove.</param>
        /// <remarks>
        /// This method looks for the first occurrence of element in the list, and
        /// removes it.
        /// </remarks>
        public void RemoveFromExpressionParameter(
            int index,
            string value)
        {
            // Only the first matching occurrence within the indexed parameter is removed.
            Native.RemoveFromExpressionParameter(
                index,
                value);
        }

        /// <summary>
        /// The derived constructor assigns this after the base constructor runs. Until then every
        /// member that goes through Native would fail, and nothing that reads Native may run from
        /// the base constructor.
        /// </summary>
        internal NativeContentFilteredTopic Native { get; private protected set; }

        /// <inheritdoc />
        public void Dispose()
        {
            // Disposed is set before the native dispose, so it reads true even if Native.Dispose
            // throws. A second call disposes Native again, since no guard is shown here.
            Disposed = true;
            Native.Dispose();
        }
    }

    /// <summary>
    /// Content filtered topic with type <typeparamref name="T"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Content filtered topics can be used to filter the incoming data to a
    /// <see cref="DataReader{T}"/> rather than relying on filtering the data in
    /// the application. The idea is similar to a Content-based subscription
    /// used in traditional messaging systems. The <see cref="DataReader{T}"/>
    /// associated with a <see cref="ContentFilteredTopic{T}"/> only receives
    /// samples that match the criteria set by the filter.
    /// </para>
    /// <para>
    /// Content filtered topics allow filters to be expressed using familiar
    /// SQL-like queries. The SQL filters are expressions that have a similar
    /// meaning as a WHERE clause in an SQL statement. An SQL ‘query’ specifies
    /// the desired fields of the data input. An SQL ‘filter’ specifies the WHERE
    /// clause which must evaluate to TRUE in order for the data to be relayed to
    /// the reader.
    /// </para>
    /// </remarks>
    /// <typeparam name="T">Type of data to be communicated.</typeparam>
    public sealed class ContentFilteredTopic<T> : AnyContentFilteredTopic
    {
        internal ContentFilteredTopic(
            DomainParticipant participant,
            string name,
            Topic<T> relatedTopic,
            Filter filter) : base(
                new TopicDescription(
                    participant,
                    name,
                    relatedTopic.TypeName))
        {
            // RelatedTopic is assigned before the native entity is created because the native
            // constructor receives this object. Any callback reached through it can then already
            // see the related topic.
            this.RelatedTopic = relatedTopic;

            // Passing this lets GetManagedEntity map the native handle back to this managed object
            // later.
            Native = new NativeContentFilteredTopic(
                participant.Native,
                relatedTopic.Native,
                name,
                filter.Expression,
                filter.Parameters,
                filter.Name ?? "DDSSQL",
                this);
        }

        /// <summary>
        /// Underlying topic.
        /// </summary>
        public Topic<T> RelatedTopic { get; }

        internal static ContentFilteredTopic<T> FromNative(
            System.IntPtr nativeEntity)
        {
            // This looks up the existing managed wrapper rather than creating a new one, so
            // repeated calls for the same handle yield the same object.
            return NativeContentFilteredTopic.GetManagedEntity<ContentFilteredTopic<T>>(nativeEntity);
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // The result has the form ContentFilteredTopic<Foo>[Name = bar] for type Foo and topic
            // name bar.
            return "ContentFilteredTopic<" + typeof(T).Name + ">" + "[" +
                "Name = " + Name +
                "]";
        }
    }
}
