/*
 * Turns one XML message string into an OsisRoot and hands its one populated section to the
 * matching mapper. MessageToOsis writes the text into a memory stream and deserializes it. It then
 * checks EventOverview, SegmentStart and SegmentRunning in that order, and only the first non-null
 * one is mapped. All four collaborators are settable properties and must be assigned before the
 * first call.
 */
using System.IO;
using MelbeVex.Osis.Deserialization;
using MelbeVex.Osis.Mapper;

namespace MelbeVex.Osis.Connection;

#nullable enable

public class OsisInput : IOsisInput
{
    public IDeserializer? Deserializer { get; set; }

    public IEventOverviewMapper? EventOverviewMapper { get; set; }

    public ISegmentRunningMapper? SegmentRunningMapper { get; set; }

    public ISegmentStartMapper? SegmentStartMapper { get; set; }

    public void MessageToOsis(string message)
    {
        using var stream = GenerateStreamFromString(message);
        var osisRoot = Deserializer!.Dezerialize(stream)!;

        if (osisRoot.EventOverview != null)
        {
            EventOverviewMapper!.MapEventOverview(osisRoot.EventOverview);
        }
        else if (osisRoot.SegmentStart != null)
        {
            SegmentStartMapper!.MapSegmentStart(osisRoot.SegmentStart);
        }
        else if (osisRoot.SegmentRunning != null)
        {
            SegmentRunningMapper!.MapSegmentRunning(osisRoot.SegmentRunning);
        }
    }

    private static Stream GenerateStreamFromString(string s)
    {
        var stream = new MemoryStream();
        var writer = new StreamWriter(stream);
        writer.Write(s);
        writer.Flush();
        // Rewinds after writing so the deserializer reads from the first byte instead of the
        // stream's end.
        stream.Position = 0;
        return stream;
    }
}
