/*
 * Response holding the generated message text, its OdfTableCompetition type and a success flag.
 */
using ServiceContracts.Odf.Models;

namespace ServiceContracts.Odf.Export
{
    public class CreateOdfMessageResponse : Response
    {
        public string MessageContent { get; set; }
        public OdfTableCompetition MessageType { get; set; }
        public bool Successfull { get; set; }
    }
}
