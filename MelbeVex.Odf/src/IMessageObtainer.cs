/*
 * Returns the message headers that a request selects, and separately how many there are.
 */
using System.Collections.Generic;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;

namespace MelbeVex.Odf;

public interface IMessageObtainer
{
    IEnumerable<OdfMessageHeader> GetMessages(GetOdfMessageRequest request);
    int GetMessagesCount(GetOdfMessageRequest request);
}
