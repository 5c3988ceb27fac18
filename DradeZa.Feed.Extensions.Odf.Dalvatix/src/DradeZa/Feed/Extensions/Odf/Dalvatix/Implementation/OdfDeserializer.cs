/*
 * Reads ODF XML from a stream into the Dalvatix BodyType model through the base class's generic
 * Deserialize, wraps the result in an OdfModel, and rethrows InvalidOperationException as
 * InvalidOdfDataException.
 */
using System;
using System.IO;
using EnsureThat;
using DradeZa.Feed.Extensions.Odf.Exceptions;
using DradeZa.Feed.Extensions.Odf.Implementation;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Feed.Extensions.Odf.Dalvatix.Model;
using DradeZa.Calvilia.Base.Logging.Interface;

namespace DradeZa.Feed.Extensions.Odf.Dalvatix.Implementation;

public class OdfDeserializer : OdfDeserializerBase
{
    #region Public Constructors
    public OdfDeserializer(ILoggingApplicationHandler loggingApplicationHandler)
        : base(loggingApplicationHandler) { }
    #endregion

    #region Public Methods
    /// <summary>
    /// The stream must be non-null, readable, positioned at 0 and non-empty; reading Length also
    /// requires a stream that supports seeking.
    /// </summary>
    public override IOdfModel Deserialize(Stream odfXmlData)
    {
        Ensure.That(odfXmlData, nameof(odfXmlData))
              .IsNotNull();
        Ensure.That(odfXmlData.CanRead, nameof(odfXmlData.CanRead))
              .IsTrue();
        Ensure.That(odfXmlData.Position, nameof(odfXmlData.Position))
              .Is(0L);
        Ensure.That(odfXmlData.Length, nameof(odfXmlData.Length))
              .IsGt(0L);

        try
        {
            return new OdfModel(Deserialize<BodyType>(odfXmlData));
        }
        catch (InvalidOperationException e)
        {
            // Any other exception type propagates unchanged.
            throw new InvalidOdfDataException(e);
        }
    }
    #endregion
}
