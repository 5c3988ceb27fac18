/*
 * Recovers the serial number and direction from the start of a message too large to read whole, so
 * the side that cut it off can still report which message it was.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DradeZa.Calvilia.Distributed.Monitoring.Communication.Model;
// ReSharper disable UnusedVariable
// ReSharper disable EmptyGeneralCatchClause

namespace DradeZa.Calvilia.Distributed.Monitoring.Communication.Server
{
  internal static class MessageUtil
  {
    /// <summary>
    /// Both callers pass a buffer that was filled completely, so the whole array is decoded as
    /// UTF-8 and scanned as XML, which will be cut off mid-document.
    /// </summary>
    public static (int, MessageDirection) ExtractSequenceAndDirectionFromIncompleteMessage(
      byte[] buffer)
    {
      var sequenceNr = -1;
      var messageDirection = MessageDirection.Undefined;
      try
      {
        // Parsing the truncated text eventually throws; the empty catch below turns that into a
        // normal return of whatever was found by then.
        using (var stringReader = new StringReader(Encoding.UTF8.GetString(buffer, 0, buffer.Length)))
        {
          using (var reader = XmlReader.Create(stringReader))
          {
            while (reader.Read())
            {
              if (reader.EOF)
              {
                break;
              }

              if (reader.NodeType == XmlNodeType.Element)
              {
                switch (reader.Name)
                {
                  // Element names match the property names because DataContractSerializer uses
                  // member names by default; the type argument int only serves nameof.
                  case nameof(PipeMessage<int>.DialogSerialNumber):
                    // Moves from the start tag to its text node, whose Value holds the number; an
                    // empty element makes Convert throw, which ends the scan.
                    reader.Read();
                    sequenceNr = Convert.ToInt32(reader.Value, CultureInfo.InvariantCulture);
                    if (messageDirection != MessageDirection.Undefined)
                    {
                      // The scan stops as soon as both fields are known, before reaching the
                      // truncated end.
                      return (sequenceNr, messageDirection);
                    }
                    break;

                  case nameof(PipeMessage<int>.DialogDirection):
                    reader.Read();
                    Enum.TryParse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), true, out messageDirection);
                    if (sequenceNr != -1)
                    {
                      return (sequenceNr, messageDirection);
                    }
                    break;
                }
              }
            }
          }
        }
      }
      catch
      {
      }
      // If neither field was reached, the caller gets -1 and Undefined.
      return (sequenceNr, messageDirection);
    }
  }
}
