/*
 * Values from the Database, Version and Print header sections, plus Definition entries mapping
 * each section name to its field list.
 */
using System.Collections.Generic;

namespace CPDocument.Next
{
    public class DocumentHead
    {
        public string DatabaseName { get; set; } // [Database] section
        public string VersionString { get; set; } // [Version] section
        public string FormatFile { get; set; } //[Print] section
        public Dictionary<string,string> Definitions { get;set; }
    }
}
