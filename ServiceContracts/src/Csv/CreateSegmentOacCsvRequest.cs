/*
 * Request naming, through Identifier, the segment for which an OAC CSV is created.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Csv;

public class CreateSegmentOacCsvRequest : Request
{
    public Identifier SegmentIdentifier { get; set; } = null!;
}
