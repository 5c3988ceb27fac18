/*
 * Parses a CP text file into a Document. Both Load overloads run the same steps: read the
 * non-blank lines, fill the header values and the Definition map, collect the bracketed section
 * names, then build one table per Definition entry from that section's lines. Table building reads
 * Definitions, so the head must be read first. A section runs from its bracketed header to the
 * next line that starts with "[", or to the end of the file.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections.Generic;
using CPDocument.Next.Enums;

namespace CPDocument.Next.Operations
{
	/// <summary>
	/// Основные операции для импорта CP-файлов
	/// </summary>
	public static class DocumentLoader
	{
		/// <summary>
		/// Matched by exact text, so any other casing of the database header is treated as a data
		/// section.
		/// </summary>
		private static readonly List<string> DataBaseFields = new List<string> { "[Database]", "[database]", "[databasename]", "[DATABASE]" };
		private static readonly List<string> PrintFields = new List<string> { "[Print]", "[print]", "[PRINT]" };

		public static Document Load(string filename, FileEncoding enc)
		{
			var cp = new Document
				{
					FileName = filename,
					Encoding = GetEncodingFromFileEncoding(enc)
				};
			var lines = ReadLinesFromFile(cp.FileName, cp.Encoding);
			cp = GetDocumentHead(cp, lines);
			cp.SectionNames = ReadSectionNames(lines);
			cp = CreateDataTables(cp, lines);
			return cp;
		}


		public static Document Load(string filename, Encoding enc)
		{
			var cp = new Document
				{
					FileName = filename,
					Encoding = enc
				};
			var lines = ReadLinesFromFile(cp.FileName, cp.Encoding);
			cp = GetDocumentHead(cp, lines);
			cp.SectionNames = ReadSectionNames(lines);
			cp = CreateDataTables(cp, lines);
			return cp;
		}

		private static Encoding GetEncodingFromFileEncoding(FileEncoding enc)
		{
			Encoding fileEncoding;

			switch (enc)
			{
				// ANSI maps to code page 1252, and unknown enum values fall back to UTF-8.
				case FileEncoding.ANSI:
					fileEncoding = Encoding.GetEncoding(1252);
					break;
				case FileEncoding.ASCII:
					fileEncoding = Encoding.ASCII;
					break;
				case FileEncoding.UTF16BE:
					fileEncoding = Encoding.BigEndianUnicode;
					break;
				case FileEncoding.UTF16LE:
					fileEncoding = Encoding.Unicode;
					break;
				case FileEncoding.UTF32:
					fileEncoding = Encoding.UTF32;
					break;
				case FileEncoding.UTF8:
					fileEncoding = Encoding.UTF8;
					break;
				default:
					fileEncoding = Encoding.UTF8;
					break;
			}
			return fileEncoding;
		}



		private static Document GetDocumentHead(Document cp, IList<string> lines)
		{
			cp.DocumentHead.DatabaseName = ReadDatabaseName(lines);
			cp.DocumentHead.VersionString = ReadVersionString(lines);
			cp.DocumentHead.FormatFile = ReadFormatFile(lines);
			// A missing section leaves an empty dictionary and so no tables. Other errors, such as
			// a duplicate key that makes Dictionary.Add throw, reach the caller.
			try
			{
				cp.DocumentHead.Definitions = ReadDefinition(lines);
			}
			catch(ApplicationException)
			{
				cp.DocumentHead.Definitions = new Dictionary<string, string>();
			}

			return cp;
		}


		private static IList<string> ReadLinesFromFile(string filename,Encoding encoding)
		{
			using (FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read))
			{
				var lines = new List<string>();
				using (var sr = new StreamReader(fs, encoding))
				{
					string s;
					while ((s = sr.ReadLine()) != null)
					{
						// Blank and whitespace-only lines are dropped, so sections may be
						// separated by empty lines. Lines that are kept are stored untrimmed.
						if (s.Trim() == String.Empty)
						{
							continue;
						}
						// Any casing of the Definition header is normalised here, so
						// ReadDefinition can find it with one exact IndexOf.
						lines.Add(s.Trim().ToLower() == "[definition]" ? "[Definition]" : s);
					}
				}
				fs.Close();

				return lines;
			}
		}

		private static string ReadVersionString(IList<string> lines)
		{
			return GetConfigurationSection("[Version]", lines);
		}

		private static string ReadDatabaseName(IList<string> lines)
		{
			string str = string.Empty;
			// Tries the spellings in list order and returns the first non-empty value, or an empty
			// string if none has one.
			foreach (var field in DataBaseFields)
			{
				str = GetConfigurationSection(field , lines);
				if(!string.IsNullOrEmpty(str))
				{
					return str;
				}
			}
			return str;
		}
		
		private static string ReadFormatFile(IList<string> lines)
		{
			string str = string.Empty;
			foreach (var field in PrintFields)
			{
				str = GetConfigurationSection(field, lines);
				if (!string.IsNullOrEmpty(str))
				{
					return str;
				}
			}
			return str;
		}

		private static List<string> ReadSectionNames(IEnumerable<string> lines)
		{
			var sectionNames = new List<string>();
			int counter = 1;
			foreach (var line in lines)
			{
				// Header sections are skipped, so only data sections remain; for example,
				// "[Orders]" yields "Orders".
				if (!line.ToLower().Equals("[version]")&&
					!DataBaseFields.Contains(line)&&
					!line.ToLower().Equals("[print]")&&
					!line.ToLower().Equals("[definition]")&&
                    (line.StartsWith("[") && line.EndsWith("]")))
				{
                    var sectionName = line.Substring(1, line.Length - 2);
                    // Each "[]" header gets its own numbered name (##EMPTY##1, ##EMPTY##2 and so
                    // on), so none is dropped as a duplicate; the saver writes these back as "[]".
                    if(sectionName.Length == 0)
                    {
                        sectionName = string.Format("##EMPTY##{0}", counter);
                        ++counter;
                    }
					if (!sectionNames.Contains(sectionName))
					{
						sectionNames.Add(sectionName);
					}
				}
			}

			return sectionNames;
		}

		private static Dictionary<string, string> ReadDefinition(IList<string> lines)
		{
			var defs = new Dictionary<string, string>();
			int index = lines.IndexOf("[Definition]");


			if (index == -1)
			{
				throw new ApplicationException("Incorrect file format: CP file does not contain 'Definition' section");
			}
			
			// The pre-increment advances to the next line before it is checked, and the bound
			// stops at the last line.
			while (index < lines.Count - 1 && !lines[++index].StartsWith("["))
			{
				int eqIndex = lines[index].IndexOf('=');
				// Splits at the first '=': "Orders=Id;Name" gives key "Orders" and value
				// "Id;Name". A line with no '=', or one that starts with '=', becomes a key with
				// an empty value.
				if (eqIndex > 0)
				{
					defs.Add(lines[index].Substring(0, eqIndex),
						lines[index].Substring(eqIndex + 1, lines[index].Length - (eqIndex + 1)));
				}
				else
				{
					defs.Add(lines[index], "");
				}
			}

			return defs;
		}


		private static Document CreateDataTables(Document cp, IList<string> lines)
		{
			foreach (var def in cp.DocumentHead.Definitions.Keys)
			{
				int counter = 1;
				var dataTable = new DataTable(def);
				var fields = cp.DocumentHead.Definitions[def].Split(cp.Separator);
				foreach (var field in fields)
				{
						// Empty field names, as in "Id;;Name", become columns ##EMPTY##1 and so on
						// with an empty caption; the numbering restarts for each table.
						if (field == "")
						{
							dataTable.Columns.Add("##EMPTY##" + counter++, typeof (object)).Caption = "";
						}
						else
						{
							try
							{
								dataTable.Columns.Add(field, typeof (object)).Caption = field;
							}
							catch(DuplicateNameException e)
							{
								// The catch in GetDocumentHead does not cover this call, so this
								// exception reaches the caller of Load.
								throw new ApplicationException("Incorrect file format: field '" + field + "' appears more than once in section '" + def + "'", e);
							}
						}
				}

				foreach (var line in ReadSection(lines, def))
				{
					var rows = new List<string>(line.Split(cp.Separator));
					// Extra fields are cut off: with three columns, "a;b;c;d" stores a, b and c. A
					// shorter line leaves the remaining columns at their default.
					if (rows.Count > dataTable.Columns.Count)
					{
						rows.RemoveRange(dataTable.Columns.Count, rows.Count - dataTable.Columns.Count);
					}
					dataTable.Rows.Add(rows.ToArray());
				}
				cp.Sections.Add(dataTable);
			}

			cp.AcceptChanges();

			return cp;
		}

		private static IEnumerable<string> ReadSection(IList<string> lines, string section)
		{
			var rows = new List<string>();
			int secIndex = -1;

			for (int i = 0; i < lines.Count; i++)
			{
				// The header is matched case-insensitively, so Definition key "Orders" reads rows
				// under "[ORDERS]". With no such header, the table keeps its columns but gets no
				// rows.
				if (String.Compare(lines[i], "[" + section + "]", StringComparison.OrdinalIgnoreCase) == 0)
				{
					secIndex = i;
					break;
				}
			}

			if (secIndex >= 0)
			{
				while (secIndex < lines.Count - 1 && !lines[++secIndex].StartsWith("["))
				{
					rows.Add(lines[secIndex]);
				}
			}

			return rows;
		}

		private static string GetConfigurationSection(string section, IList<string> lines)
		{
			var str = string.Empty;

				int index = lines.IndexOf(section);

				if (index != -1)
				{
					// Keeps the text after '=' on the last such line before the next header, and
					// the key itself is ignored. For example, "dev=1" followed by "x=2" gives "2".
					while (index < lines.Count - 1 && !lines[++index].StartsWith("["))
					{
						int eqIndex = lines[index].IndexOf('=');
						if (eqIndex > -1)
						{
							str = lines[index].Substring(eqIndex + 1, lines[index].Length - (eqIndex + 1));
						}
					}
				}
				return str;
			
		}
	}
}
