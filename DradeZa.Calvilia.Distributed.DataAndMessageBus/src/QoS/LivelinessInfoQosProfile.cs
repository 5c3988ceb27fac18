namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
  using Renlarex.Dds.Core;
  using Renlarex.Dds.Publication;
  using Renlarex.Dds.Subscription;
  using Renlarex.Dds.Topics;
  using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
  using System.Collections.Generic;

  /// <summary>
  /// Qos configuration for DDS realtime like DataWriter/DataReader
  /// </summary>
  internal class LivelinessInfoQosProfile : AbstractQosProfile, IQosProfile
  {
    /// <summary>
    /// Per-topic caches like the continuous-data profile, but with no reader adjustments; each
    /// entry is exactly what the library profile returns.
    /// </summary>
    private readonly IDictionary<string, TopicQos> _topicsQos = new Dictionary<string, TopicQos>();
    private readonly IDictionary<string, DataReaderQos> _readersQos = new Dictionary<string, DataReaderQos>();
    private readonly IDictionary<string, DataWriterQos> _writersQos = new Dictionary<string, DataWriterQos>();
    /// <summary>
    /// Fixed at construction; this decides which library profile every topic lookup in this
    /// instance uses.
    /// </summary>
    private readonly bool _hasCustomLivelinessInfoQosProfile;
    private PublisherQos _publisherQos;
    private SubscriberQos _subscriberQos;

    /// <summary>
    /// QoS priority.
    /// It must not be applied directly to a situation qos 
    /// (situation or type definition specific value should be defined for those)
    /// </summary>
    public override PublicationPriorityKind Priority => PublicationPriorityKind.Liveliness;

    /// <summary>
    /// Since mostly the persistent data needs to get published directly, this is always false
    /// </summary>
    internal override bool canGroupPresentation => false;

    /// <summary>
    /// Creates a new instance of <see cref="LivelinessInfoQosProfile"/>
    /// </summary>
    internal LivelinessInfoQosProfile()
    {
      // Checks only for the liveliness custom profile; publisher and subscriber QoS still depend
      // on the base class's default-profile check.
      this._hasCustomLivelinessInfoQosProfile = QosParser.HasCustomQosProfile("CustomLivelinessInfoQosProfile");
    }

    /// <summary>
    /// Get a configured instance of <see cref="TopicQos"/> based on the given profile and topic name
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="TopicQos"/></returns>
    internal override TopicQos GetTopicQos(string topicName)
    {
      // A topic name seen before returns the cached QoS, so the provider is asked at most once per
      // topic.
      if (!this._topicsQos.ContainsKey(topicName))
      {
        TopicQos topicQos = QosProvider.Default.GetTopicQosWithTopicName(
          this.GetLivelinessInfoQosProfileString(), topicName);
        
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
        // Uses the shared default profile, not the liveliness one, so liveliness publishers share
        // its publisher settings.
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
          this.GetLivelinessInfoQosProfileString(), topicName);
        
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
        // Like the publisher, taken from the default profile and created once for the life of the
        // instance.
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
          this.GetLivelinessInfoQosProfileString(), topicName);
        
        // Stored as the provider returns it: unlike the continuous-data profile, no time-based
        // filter is applied here.
        this._readersQos.Add(topicName, dataReaderQos);
      }

      return this._readersQos[topicName];
    }

    private string GetLivelinessInfoQosProfileString()
    {
      // Falls back to the standard liveliness profile when no custom one was detected.
      return this._hasCustomLivelinessInfoQosProfile ? "StdkQosLibrary::CustomLivelinessInfoQosProfile" : "StdkQosLibrary::LivelinessInfoQosProfile";
    }
  }
}
