using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Linq;
using CPDocument.Exceptions;

namespace CPDocument.CPDocumentClasses {
	/// <summary>
	/// This is the document class which actually holds the information from the CP file
	/// </summary>
	public class Document {
		/// <summary>
		/// Holds one table per entry in DocumentHead.Definitions, named after that entry's key.
		/// </summary>
		private readonly DataSet _cpData;

		#region Getter/Setters

		public Char Separator { get; private set; }
		public String FileName { get; set; }
		public Encoding Encoding { get; set; }
		public DocumentHead DocumentHead { get; private set; }
		/// <summary>
		/// Sets the order sections are saved in. A name with no matching table is saved as a header
		/// with no rows.
		/// </summary>
		public List<string> SectionNames { get; set; }

		public DataTableCollection Sections { get { return _cpData.Tables; } }
		/// <summary>
		/// Matches the name ignoring case, then looks it up in the table collection. A missing
		/// section throws CpSectionNotFoundException instead of returning null.
		/// </summary>
		public DataTable this[string sectionName] {
			get {
				if(!SectionExists(sectionName, true)) {
					throw new CpSectionNotFoundException(sectionName);
				}

				return _cpData.Tables[sectionName];
			}
		}
		#endregion

		/// <summary>
		/// Constructor which initializes a new document instance using an empty <see cref="DataSet" /> object
		/// </summary>
		public Document() {
			DocumentHead = new DocumentHead { Definitions = new Dictionary<string, string>() };
			SectionNames = new List<string>();
			_cpData = new DataSet();
			// UTF-8, the loader's fallback, until a load or the caller sets another.
			Encoding = Encoding.UTF8;
			Separator = ';';
		}

		/// <summary>
		/// Performs an Accept Changes on the underlying <see cref="DataSet"/>.  <see cref="DataSet.AcceptChanges"/>
		/// This commits all the changes made to this <see cref="DataSet.AcceptChanges"/> since it was loaded.
		/// </summary>
		public void AcceptChanges() {
			_cpData.AcceptChanges();
		}

		/// <summary>
		/// Determines whether the specified section exists.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="ignoreCase">if set to <c>true</c> [ignore case].</param>
		/// <returns>
		/// 	<c>true</c> if the specified section exists; otherwise, <c>false</c>.
		/// </returns>
		public bool SectionExists(string name, bool ignoreCase) {
			// Linear scan, so the caller chooses whether case matters. The collection's own name
			// lookup does not offer that choice.
			foreach(DataTable table in _cpData.Tables) {
				if(String.Compare(table.TableName, name, ignoreCase) == 0) {
					return true;
				}
			}
			return false;
		}
	}
}
