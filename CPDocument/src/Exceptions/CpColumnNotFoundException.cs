/*
 * Exception whose message names both the missing column and the section searched for it.
 */
using System;

namespace CPDocument.Exceptions {
	public class CpColumnNotFoundException : Exception {
		public CpColumnNotFoundException(String section, String column)
			: base("Column \"" + column + "\" does not exist in section \"" + section + "\".") {
		}
	}
}
