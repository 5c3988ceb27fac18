namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
  using Omg.Dds.Core;
  using Renlarex.Dds.Core;
  using Renlarex.Dds.Core.Policy;
  using Renlarex.Dds.Publication;
  using Renlarex.Dds.Subscription;
  using Renlarex.Dds.Topics;
  using DradeZa.Calvilia.Base.Utility;
  using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// Qos configuration for DDS realtime like DataWriter/DataReader
  /// </summary>
  public class ContinuousDataQosProfile : AbstractQosProfile, IContinuousDataQosProfile
  {
    /// <summary>
    /// Per-topic caches: each topic reads from QosProvider once and then keeps returning the same
    /// instance. Plain dictionaries, so concurrent first calls for one topic are not coordinated.
    /// </summary>
    private readonly IDictionary<string, TopicQos> _topicsQos = new Dictionary<string, TopicQos>();
    private readonly IDictionary<string, DataReaderQos> _readersQos = new Dictionary<string, DataReaderQos>();
    private readonly IDictionary<string, DataWriterQos> _writersQos = new Dictionary<string, DataWriterQos>();
    private readonly bool _hasCustomContinuousDataQosProfile;
    private PublisherQos _publisherQos;
    private SubscriberQos _subscriberQos;

    /// <summary>
    /// QoS priority.
    /// It must not be applied directly to a situation qos 
    /// (situation or type definition specific value should be defined for those)
    /// </summary>
    public override PublicationPriorityKind Priority { get; }

    public int MinUpdateInterval { get; }

    /// <summary>
    /// Since mostly the persistent data needs to get published directly, this is always false
    /// </summary>
    internal override bool canGroupPresentation => false;

    /// <summary>
    /// Creates a new instance of <see cref="ContinuousDataQosProfile"/>
    /// </summary>
    /// <param name="priority">QoS priority</param>
    /// <param name="minUpdateInterval">MinUpdateInterval</param>
    internal ContinuousDataQosProfile(PublicationPriorityKind priority, int minUpdateInterval)
    {
      // Zero is allowed and means no minimum separation; negative values are rejected before any
      // state is set.
      Guard.ArgumentNotNegativeValue(minUpdateInterval, nameof(minUpdateInterval));

      this.Priority = priority;
      this.MinUpdateInterval = minUpdateInterval;
      // Checked once here; a configured custom profile then takes over topic, writer and reader
      // QoS for every topic.
      this._hasCustomContinuousDataQosProfile = QosParser.HasCustomQosProfile("CustomContinuousDataQosProfile");
    }

    /// <summary>
    /// Get a configured instance of <see cref="TopicQos"/> based on the given profile and topic name
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="TopicQos"/></returns>
    internal override TopicQos GetTopicQos(string topicName)
    {
      // On a cache hit the provider is not called again, so later profile changes do not reach
      // topics already cached.
      if (!this._topicsQos.ContainsKey(topicName))
      {
        TopicQos topicQos = QosProvider.Default.GetTopicQosWithTopicName(
          this.GetContinuousDataQosProfileString(), topicName);

        this._topicsQos.Add(topicName, topicQos);
      }

      return this._topicsQos[topicName];
    }

    /// <summary>
    /// Get a configured instance of <see cref="PublisherQos"/> based on the given profile
    /// </summary>
    /// <returns>Instance of <see cref="PublisherQos"/></returns>
    internal override PublisherQos GetPublisherQos()
    {
      // Use a local instance of PublisherQos to prevent RENLAREX data corruption bug
      if (this._publisherQos == null)
      {
        // Built from the shared default profile, not the continuous-data one, and cached for the
        // life of the instance.
        this._publisherQos = QosProvider.Default.GetPublisherQos(this.DefaultQosProfileString);
      }

      return this._publisherQos;
    }

    /// <summary>
    /// Get a configured instance of <see cref="DataWriterQos"/> based on the given profile and topic
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="DataWriterQos"/></returns>
    internal override DataWriterQos GetDataWriterQos(string topicName)
    {
      if (!this._writersQos.ContainsKey(topicName))
      {
        DataWriterQos dataWriterQos = QosProvider.Default.GetDataWriterQosWithTopicName(
          this.GetContinuousDataQosProfileString(), topicName);

        this._writersQos.Add(topicName, dataWriterQos);
      }

      return this._writersQos[topicName];
    }

    /// <summary>
    /// Get a configured instance of <see cref="SubscriberQos"/> based on the given profile
    /// </summary>
    /// <returns>Instance of <see cref="SubscriberQos"/></returns>
    internal override SubscriberQos GetSubscriberQos()
    {
      // Use a local instance of SubscriberQos to prevent RENLAREX data corruption bug
      if (this._subscriberQos == null)
      {
        this._subscriberQos = QosProvider.Default.GetSubscriberQos(this.DefaultQosProfileString);
      }

      return this._subscriberQos;
    }

    /// <summary>
    /// Get a configured instance of <see cref="DataReaderQos"/> based on the given profile and topic name
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="DataReaderQos"/></returns>
    internal override DataReaderQos GetDataReaderQos(string topicName)
    {
      if (!this._readersQos.ContainsKey(topicName))
      {
        DataReaderQos dataReaderQos = QosProvider.Default.GetDataReaderQosWithTopicName(
          this.GetContinuousDataQosProfileString(), topicName);

        // A separation of 0 s plus 1 ns is taken to mean the profile left the filter unset. Any
        // other value came from configuration and stays as it is.
        bool isTimeBasedFilterDefaultValue = dataReaderQos.TimeBasedFilter.MinimumSeparation.Equals(new Duration(0, 1u));
        TimeBasedFilter timeBasedFilter = dataReaderQos.TimeBasedFilter;

        // MinUpdateInterval only applies when the profile did not set its own filter, so
        // configured values win over the constructor argument.
        if (this.MinUpdateInterval == 0 && isTimeBasedFilterDefaultValue)
        {
          // Replaces the 1 ns placeholder with a true zero, so no samples are filtered.
          timeBasedFilter = dataReaderQos.TimeBasedFilter.With(
            builder => builder.MinimumSeparation = Duration.Zero);
        }
        else if (this.MinUpdateInterval != 0 && isTimeBasedFilterDefaultValue)
        {
          // MinUpdateInterval is in milliseconds, so 250 gives a separation of 0.25 s. The cast to
          // ulong is fine because the constructor rejects negative values.
          timeBasedFilter = dataReaderQos.TimeBasedFilter.With(
            builder => builder.MinimumSeparation = Duration.FromMilliseconds((ulong)this.MinUpdateInterval));
        }

        // Runs on every branch; when neither condition matched, this writes back the unchanged
        // filter.
        dataReaderQos = dataReaderQos.WithTimeBasedFilter(timeBasedFilter);

        // Cached only after the filter is adjusted, so later calls return the adjusted QoS without
        // checking again.
        this._readersQos.Add(topicName, dataReaderQos);
      }

      return this._readersQos[topicName];
    }

    /// <summary>
    /// The custom name wins only when the constructor found that profile in configuration.
    /// </summary>
    private string GetContinuousDataQosProfileString()
    {
      return this._hasCustomContinuousDataQosProfile ? "StdkQosLibrary::CustomContinuousDataQosProfile" : "StdkQosLibrary::ContinuousDataQosProfile";
    }
  }
}
