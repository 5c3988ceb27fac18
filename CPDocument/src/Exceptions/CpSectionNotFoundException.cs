/*
 * Thrown by the Document indexer when no section matches, ignoring case.
 */
using System;

namespace CPDocument.Exceptions {
	public class CpSectionNotFoundException : Exception {
		public CpSectionNotFoundException(String section)
			: base("Section \"" + section + "\" does not exist.") {
		}
	}
}
