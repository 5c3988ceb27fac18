/*
 * Holds a parsed CP document: header values in DocumentHead, one DataTable per section inside a
 * private DataSet, and the ordered list of bracketed section headers read from the file.
 * DocumentLoader fills it and DocumentSaver writes it back out. SectionNames and Sections are
 * filled from different parts of the file, so they need not match. A name lookup either throws,
 * returns null or returns a flag.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CPDocument.Next.Exceptions;

namespace CPDocument.Next
{
    public class Document
    {
        /// <summary>
        /// Owns every section table; Sections exposes its table collection directly, which is how
        /// the loader attaches the tables it builds.
        /// </summary>
        private readonly DataSet _cpData;

        /// <summary>
        /// Set to ';' by the constructor; the loader splits fields with it and the saver joins them
        /// with it.
        /// </summary>
        public char Separator { get; private set; }
        public string FileName { get; set; }
        public Encoding Encoding { get; set; }
        public DocumentHead DocumentHead { get; private set; }
        public List<string> SectionNames { get; set; }
        public DataTableCollection Sections
        {
            get { return _cpData.Tables; }
        }

        public DataTable this[string sectionName]
        {
            get
            {
                // The check is case-sensitive, so a name that differs only in case throws here.
                if(!SectionExists(sectionName, false))
                {
                    throw new CpSectionNotFoundException(sectionName);
                }
                return _cpData.Tables[sectionName];
            }
        }

        public Document()
        {
            DocumentHead = new DocumentHead { Definitions = new Dictionary<string, string>() };
            SectionNames = new List<string>();
            _cpData = new DataSet();
            // UTF-8, the loader's fallback, until a load or the caller sets another.
            Encoding = Encoding.UTF8;

            Separator = ';';
        }

        public void AcceptChanges()
        {
            _cpData.AcceptChanges();
        }

        public bool SectionExists(string name, bool ignoreCase)
        {
            foreach (DataTable table in _cpData.Tables)
            {
                if (string.Compare(table.TableName, 
                    name, ignoreCase 
                        ? StringComparison.OrdinalIgnoreCase 
                        : StringComparison.Ordinal) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public DataTable GetSection(string name, bool ignoreCase = false)
        {
            // Returns the first table whose name matches under the chosen comparison, or null when
            // none does; with ignoreCase set, "orders" finds a table named "Orders".
            if(SectionExists(name, ignoreCase))
            {
                foreach (DataTable dataTable in _cpData.Tables)
                {
                    if (string.Compare(dataTable.TableName, 
                        name, ignoreCase 
                            ? StringComparison.OrdinalIgnoreCase 
                            : StringComparison.Ordinal) == 0)
                    {
                        return dataTable;
                    }
                }
            }
            return null;
        }
    }
}
