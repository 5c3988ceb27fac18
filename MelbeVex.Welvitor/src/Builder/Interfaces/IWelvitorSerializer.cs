/*
 * Contract for turning a list into CSV data, or into message text built from a command and a path.
 */
using System.Collections;
using CsvSerializer;
using CsvSerializer.Dto;

namespace MelbeVex.Welvitor.Builder.Interfaces;

public interface IWelvitorSerializer
{
    string GetMessage<T>(string command, string path, IList list);

    string GetSessionMessage(string command, string path, IList list);

    CsvDto Serialize<T>(IList list);
}
