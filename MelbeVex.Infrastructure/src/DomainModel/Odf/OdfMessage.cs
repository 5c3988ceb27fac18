using System;

namespace MelbeVex.Infrastructure.DomainModel.Odf;

/// <summary>
/// Abstract base for stored messages that carry a type string, version, publish flag, content and
/// creation time; the subclasses here each add the object the message refers to: a Category, a
/// CompetitionSetting or a Segment.
/// </summary>
public abstract class OdfMessage : DomainObject<int>
{
    protected OdfMessage()
    {
    }

    /// <summary>
    /// Sets only the flag, type and version, so MessageContent and CreationStamp remain null.
    /// </summary>
    protected OdfMessage(bool messageIsPublished, string odfMessageType, int version)
    {
        MessageIsPublished = messageIsPublished;
        OdfMessageType = odfMessageType;
        Version = version;
    }

    #region CreationStamp
    public virtual DateTime? CreationStamp { get; set; }
    #endregion
    #region MessageContent
    public virtual string MessageContent { get; set; }
    #endregion
    #region MessageIsPublished
    public virtual bool MessageIsPublished { get; set; }
    #endregion
    #region OdfMessageType
    public virtual string OdfMessageType { get; set; }
    #endregion
    #region Version
    public virtual int Version { get; set; }
    #endregion
}
