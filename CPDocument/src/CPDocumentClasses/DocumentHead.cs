/*
 * Holds a CP file's header values and the raw field list of each section from [Definition].
 */
using System.Collections.Generic;

namespace CPDocument.CPDocumentClasses {
	public class DocumentHead {
		public string DatabaseName { get; set; }
		public string VersionString { get; set; }
		public string FormatFile { get; set; }
		public Dictionary<string, string> Definitions { get; set; }
	}
}
