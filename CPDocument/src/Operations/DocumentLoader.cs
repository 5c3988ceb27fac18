using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using CPDocument.CPDocumentClasses;
using CPDocument.Enums;

namespace CPDocument.Operations {
	public class DocumentLoader {
		#region configuration
		/// <summary>
		/// Only these exact spellings count. Header lookup tries them in order and keeps the first
		/// non-empty value. Section-name filtering also compares against this list
		/// case-sensitively.
		/// </summary>
		private readonly List<String> DataBaseFields = new List<String> { "[Database]", "[database]", "[databasename]", "[DATABASE]" };
		private readonly List<String> PrintFields = new List<String> { "[Print]", "[print]", "[PRINT]" };
		#endregion

		/// <summary>
		/// Load a complete CP File
		/// </summary>
		/// <param name="filename">File to load</param>
		/// <param name="enc">Enncoding of the file which should be loaded</param>
		/// <returns>an instance of the <see cref="Document"/> object which contains the read data</returns>
		public Document LoadCpFile(String filename, FileEncoding enc) {
			// The head must be read before the tables are created, because CreateDataTables builds
			// one table per Definitions entry.
			var document = new Document { FileName = filename, Encoding = GetEncodingFromFileEncoding(enc) };
			var lines = ReadLinesFromFile(document.FileName, document.Encoding);
			document = GetDocumentHead(document, lines);
			document.SectionNames = ReadSectionNames(lines);
			document = CreateDataTables(document, lines);

			return document;
		}

		/// <summary>
		/// Load a complete CP File
		/// </summary>
		/// <param name="filename">File to load</param>
		/// <param name="enc">Encoding of the file which should be loaded</param>
		/// <returns>an instance of the <see cref="Document"/> object which contains the read data</returns>
		public Document LoadCpFile(String filename, Encoding enc) {
			var document = new Document { FileName = filename, Encoding = enc };
			var lines = ReadLinesFromFile(document.FileName, document.Encoding);
			document = GetDocumentHead(document, lines);
			document.SectionNames = ReadSectionNames(lines);
			document = CreateDataTables(document, lines);

			return document;
		}

		/// <summary>
		/// Translate the enum value to a instance of the <see cref="System.Text.Encoding" /> object
		/// </summary>
		/// <param name="enc">enum value which specifies the encoding</param>
		/// <returns><see cref="System.Text.Encoding"/> instance according to the specified encoding</returns>
		private Encoding GetEncodingFromFileEncoding(FileEncoding enc) {
			switch(enc) {
				case FileEncoding.ANSI:
					// ANSI is read as code page 1252.
					return Encoding.GetEncoding(1252);
				case FileEncoding.ASCII:
					return Encoding.ASCII;
				case FileEncoding.UTF16BE:
					return Encoding.BigEndianUnicode;
				case FileEncoding.UTF16LE:
					return Encoding.Unicode;
				case FileEncoding.UTF32:
					return Encoding.UTF32;
				case FileEncoding.UTF8:
					return Encoding.UTF8;
				default:
					// Enum values without a case fall back to UTF-8.
					return Encoding.UTF8;
			}
		}

		/// <summary>
		/// Reads the document head and its information from the lines
		/// </summary>
		/// <param name="cp">Main document instance where the information should be stored</param>
		/// <param name="lines">Content of the document</param>
		/// <returns>the document instance with the read informations</returns>
		private Document GetDocumentHead(Document cp, IList<string> lines) {
			cp.DocumentHead.DatabaseName = ReadDatabaseName(lines);
			cp.DocumentHead.VersionString = ReadVersionString(lines);
			cp.DocumentHead.FormatFile = ReadFormatFile(lines);
			// A missing [Definition] section throws; the document then loads with empty
			// definitions and therefore no tables. A duplicate key inside it reaches the caller.
			try {
				cp.DocumentHead.Definitions = ReadDefinition(lines);
			} catch(ApplicationException) {
				cp.DocumentHead.Definitions = new Dictionary<string, string>();
			}

			return cp;
		}

		/// <summary>
		/// Reads all lines from a file with a specified encoding without empty lines
		/// and line which only contain whitespaces
		/// </summary>
		/// <param name="filename">File which should been read</param>
		/// <param name="encoding"><see cref="System.Text.Encoding"/> object which tells the method
		/// in which encoding the file should be opened</param>
		/// <returns>A <see cref="IList{T}"/> object instance which contains all lines read from the file</returns>
		private IList<string> ReadLinesFromFile(String filename, Encoding encoding) {
			Stream stream = File.Open(filename, FileMode.Open, FileAccess.Read);
			var arrLine = new List<string>();
			using(var sr = new StreamReader(stream, encoding)) {
				String line;
				while((line = sr.ReadLine()) != null) {
					// Blank and whitespace-only lines are dropped, so callers never see empty
					// lines.
					if(line.Trim() == String.Empty) continue;
					// Any casing of "[definition]" is normalised so ReadDefinition's exact IndexOf
					// finds it. All other lines are kept untrimmed.
					arrLine.Add(line.Trim().ToLower() == "[definition]" ? "[Definition]" : line);
				}
			}
			stream.Close();
			return arrLine;
		}

		/// <summary>
		/// Read the version information of the CP File
		/// </summary>
		/// <param name="lines">List of all lines of the CP document</param>
		/// <returns>the value of the version entry in the [Version] section</returns>
		private string ReadVersionString(IList<string> lines) {
			// The key name is ignored. If several key=value lines exist, the last one wins.
			return GetConfigurationSection("[Version]", lines);
		}

		/// <summary>
		/// Reads the database name which is contained in the CP file
		/// </summary>
		private string ReadDatabaseName(IList<string> lines) {
			var ret = String.Empty;

			foreach(var item in DataBaseFields) {
				ret = GetConfigurationSection(item, lines);
				if(!String.IsNullOrEmpty(ret)) {
					return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// Read the format file which is named in the print section
		/// </summary>
		private string ReadFormatFile(IList<string> lines) {
			var ret = String.Empty;

			foreach(var item in PrintFields) {
				ret = GetConfigurationSection(item, lines);
				if(!String.IsNullOrEmpty(ret)) {
					return ret;
				}
			}

			return ret;
		}

		/// <summary>
		/// Reads the section names from the CP file Lines
		/// </summary>
		/// <param name="lines">The lines.</param>
		/// <returns>A list of the section names</returns>
		private List<String> ReadSectionNames(IEnumerable<string> lines) {
			var sections = new List<String>();
			// Empty "[]" headers are numbered in file order as ##EMPTY##1, ##EMPTY##2, and so on.
			// The saver turns them back into "[]".
			var i = 1;
			foreach(var line in lines) {
				// Version, print and definition headers are skipped in any case, but database
				// headers only in the spellings listed above.
				if(line.ToLower().Equals("[version]") || DataBaseFields.Contains(line) || line.ToLower().Equals("[print]") ||
					line.ToLower().Equals("[definition]"))
					continue;
				if(!(line.StartsWith("[") && line.EndsWith("]")))
					continue;

				// "[Orders]" becomes "Orders". A repeated header keeps only its first position.
				var sectionName = line.Substring(1, line.Length - 2);
				if(sectionName.Length == 0) {
					sectionName = String.Format("##EMPTY##{0}", i);
					i++;
				}
				if(!sections.Contains(sectionName)) sections.Add(sectionName);
			}

			return sections;
		}

		/// <summary>
		/// Reards the field information for a specified table from a list of lines
		/// </summary>
		/// <param name="lines">List of lines read from the file</param>
		/// <returns><see cref="Dictionary{K, T}" /> containing the sections and their fields</returns>
		private Dictionary<string, string> ReadDefinition(IList<string> lines) {
			var indexes = new Dictionary<string, string>();
			// Exact match works because ReadLinesFromFile normalises this header's casing.
			var startindex = lines.IndexOf("[Definition]");
			var i = 0;

			if(startindex == -1) {
				throw new ApplicationException("Incorrect file format: CP file does not contain 'Definition' section");
			}

			// Pre-increment skips the header line. Reading stops at the next "[" line or at the
			// end of the list.
			while (startindex < lines.Count - 1 && !lines[++startindex].StartsWith("[")) {
				// Splits at the first '=': "Orders=a;b=c" gives key "Orders", value "a;b=c". A
				// line with no '=' or starting with '=' becomes a key with an empty value. A
				// duplicate key makes Dictionary.Add throw.
				i = lines[startindex].IndexOf('=');
				if(i > 0) {
					indexes.Add(lines[startindex].Substring(0, i), lines[startindex].Substring(i + 1, lines[startindex].Length - (i + 1)));
				}else {
					indexes.Add(lines[startindex], "");	 
				}						
			}

			return indexes;
		}//ReadDefinition()


		/// <summary>
		/// Creates the data tables.
		/// </summary>
		private Document CreateDataTables(Document cp, IList<string> lines) {
			var tableNames = cp.DocumentHead.Definitions.Keys;
			foreach(var tableName in tableNames) {
                // Restarts per table, so unnamed fields in every section begin at ##EMPTY##1.
                var i = 1;
				var table = new DataTable(tableName);
				var fields = cp.DocumentHead.Definitions[tableName];
				//EMPTY fields can occur within definition list, they should be named into "##EMPTY##{0}" 
				foreach(var field in fields.Split(cp.Separator)) {
				    if (field == "")
				    {
				        table.Columns.Add(String.Format("##EMPTY##{0}", i++), typeof(Object));
				    }
				    else
				    {
				      try {
				          // Underscores are doubled in column names: field "A_B" becomes column
				          // "A__B". Definitions keep the original text, so the saved file does
				          // too.
				          table.Columns.Add(field.Replace("_", "__"), typeof(Object));
				      }
				      catch(DuplicateNameException e) {
				          throw new ApplicationException("Incorrect file format: field '" + field + "' appears more than once in section '" + tableName + "'", e);
				      }   
				    }   
                }

                // Only the first header matching the name, ignoring case, is read. A definition
                // with no section in the file gives an empty table.
                foreach(var line in ReadSection(lines, tableName)) {
				    		var row = new List<string>(line.Split(cp.Separator));
				    		// Extra values are cut off: 5 values into 3 columns keeps the first 3.
				    		// Shorter rows leave the remaining columns at their default.
				    		if(row.Count > table.Columns.Count) {
				    			row.RemoveRange(table.Columns.Count, row.Count - table.Columns.Count);
				    		}

				            table.Rows.Add(row.ToArray());
				        }

				cp.Sections.Add(table);
			}
			// Marks every loaded row Unchanged, so later edits are tracked against the file
			// contents.
			cp.AcceptChanges();

			return cp;
		}

		/// <summary>
		/// Reads the content of a specifc section from a list of lines
		/// </summary>
		/// <param name="lines">List of <see cref="String" /> objects which contains the lines of the CP file</param>
		/// <param name="section">Section which should be read from the lines</param>
		private IEnumerable<String> ReadSection(IList<String> lines, string section) {
			var sectionLines = new List<String>();
			var i = -1;
			var count = 0;

			while(count < lines.Count ) {
			    if (string.Compare (lines[count], "[" + section + "]",
			                        StringComparison.OrdinalIgnoreCase) == 0)
                {
			      	i = count;
					break;
				}
			    count++;
			}

			// Returns an empty list when the section header is absent.
			if(i >= 0) {
				while(i < lines.Count - 1 && !lines[++i].StartsWith("[")) {
					sectionLines.Add(lines[i]);
				}
			}

			return sectionLines;
		}//ReadSection()

		/// <summary>
		/// Reads a specified section from the list of lines
		/// </summary>
		/// <param name="section">Name of the configuration section which should be read</param>
		/// <param name="lines">List of lines to serch in</param>
		/// <returns>the content of the section as a String</returns>
		private string GetConfigurationSection(string section, IList<string> lines) {
			string result = string.Empty;
			int pos;
			// Exact-case match. Returns an empty string when the section is missing or has no
			// key=value line.
			int startindex = lines.IndexOf(section);
			if(startindex != -1) {
				while(startindex < lines.Count - 1 && !lines[++startindex].StartsWith("[")) {
					pos = lines[startindex].IndexOf('=');
					if(pos > -1) {
						// Takes the text after the first '='. Later lines overwrite earlier ones.
						result = lines[startindex].Substring(pos + 1, lines[startindex].Length - (pos + 1));
					}
				}
			}

			return result;
		}//GetConfigurationSection()
	}
}//namespace
