namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.QoS
{
  using Renlarex.Dds.Publication;
  using Renlarex.Dds.Subscription;
  using Renlarex.Dds.Topics;
  using DradeZa.Calvilia.Base.Utility;
  using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
  using System;

  /// <summary>
  /// Characterizes qos profile for a publication
  /// </summary>
  public abstract class AbstractQosProfile : IQosProfile
  {
    // these constant are not available as enum
    [CLSCompliant(false)]
    protected const UInt32 THOUSAND = 1000;
    [CLSCompliant(false)]
    protected const UInt32 MILION = 1000000;
    [CLSCompliant(false)]
    protected const UInt32 NANO_BY_MILI = 1000000;

    /// <summary>
    /// Resolved on every read, but the flag behind it is fixed at construction, so one instance
    /// always uses the same library profile.
    /// </summary>
    protected string DefaultQosProfileString
    {
      get
      {
        return this._hasCustomDefaultQosProfile ? "StdkQosLibrary::CustomDefaultQosProfile" : "StdkQosLibrary::DefaultQosProfile";
      }
    }

    /// <summary>
    /// Set once in the constructor; a custom profile that appears in configuration later does not
    /// switch an existing instance.
    /// </summary>
    private readonly bool _hasCustomDefaultQosProfile;

    /// <summary>
    /// Multicast group in which publisher will be.
    /// </summary>
    public int MulticastGroup
    {
      get => this._multicastGroup;
      set
      {
        // Accepts -1 through 253 inclusive, and the constructor starts at -1, so -1 is a valid
        // state and not an error value.
        Guard.ArgumentNotOutOfRange(value, -1, 253, nameof(value));
        this._multicastGroup = value;
      }
    }

    private int _multicastGroup;

    /// <summary>
    /// QoS priority.
    /// It must not be applied directly to a situation qos
    /// (situation or type definition specific value should be defined for those)
    /// </summary>
    public abstract PublicationPriorityKind Priority { get; }

    /// <summary>
    /// Should the presentation but grouped when it is published
    /// </summary>
    internal abstract bool canGroupPresentation { get; }

    /// <summary>
    /// Get a configured instance of <see cref="SubscriberQos"/> based on the given profile
    /// </summary>
    /// <returns>Instance of <see cref="SubscriberQos"/></returns>
    internal abstract SubscriberQos GetSubscriberQos();

    /// <summary>
    /// Get a configured instance of <see cref="DataReaderQos"/> based on the given profile and topic
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="DataReaderQos"/></returns>
    internal abstract DataReaderQos GetDataReaderQos(string topicName);

    /// <summary>
    /// Get a configured instance of <see cref="TopicQos"/> based on the given profile and topic
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="TopicQos"/></returns>
    internal abstract TopicQos GetTopicQos(string topicName);

    /// <summary>
    /// Get a configured instance of <see cref="PublisherQos"/> based on the given profile
    /// </summary>
    /// <returns>Instance of <see cref="PublisherQos"/></returns>
    internal abstract PublisherQos GetPublisherQos();

    /// <summary>
    /// Get a configured instance of <see cref="DataWriterQos"/> based on the given profile and topic
    /// </summary>
    /// <param name="topicName">Topic name</param>
    /// <returns>Instance of <see cref="DataWriterQos"/></returns>
    internal abstract DataWriterQos GetDataWriterQos(string topicName);

    protected AbstractQosProfile()
    {
      // Starts at -1, which is inside the setter's range, so the initial value matches what the
      // setter would allow.
      this._multicastGroup = -1;
      // Only checks whether "CustomDefaultQosProfile" is configured; when it is, that profile
      // replaces the standard default for publisher and subscriber QoS.
      this._hasCustomDefaultQosProfile = QosParser.HasCustomQosProfile("CustomDefaultQosProfile");
    }

  }
}
