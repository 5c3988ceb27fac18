/*
 * Converts between an object of type T and a sectioned text format, in both directions, using
 * reflection. The constructor sorts T's public properties once: string properties become bracketed
 * meta entries, and collection properties of user-defined element types become sections. Serialize
 * writes meta entries, then a [DEFINITION] block listing each section's column names, then one
 * bracketed block of separator-joined rows per section. Deserialize reads all lines and checks
 * meta, definition and body in that order, with the definition feeding the body check. It then
 * builds T by matching file column names to properties. The Separator setting and the section
 * caches are shared by both directions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
namespace DradeZa.CpUtility
{
    /// <summary>
    /// Renames a property in the file. It applies both to section properties of T (the section tag
    /// and definition key) and to properties of section elements (column names).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CpColumnNameAttribute : Attribute
    {
        public string ColumnName { get; }

        public CpColumnNameAttribute(string columnName)
        {
            ColumnName = columnName;
        }
    }

    /// <summary>
    /// T needs a parameterless constructor because deserialization creates it with new T().
    /// </summary>
    public class CpSerializer<T> where T : class,new()
    {
        /// <summary>
        /// Section properties of T in reflection order; this list sets the order of definition
        /// lines and body blocks on write.
        /// </summary>
        private readonly List<PropertyInfo> _cpSectionsPerDocumentProperties = new List<PropertyInfo>();
        /// <summary>
        /// Every public string property of T. Each one is a candidate meta entry named after the
        /// property itself; the column attribute is not used here.
        /// </summary>
        private readonly List<PropertyInfo> _cpMetaDocumentproperties;
        /// <summary>
        /// Keyed by the C# property name, not the column name. Holds the element type and that
        /// type's public properties, whose order sets the column order on write.
        /// </summary>
        private readonly Dictionary<string, Tuple<Type, PropertyInfo[]>> _cpSectionProperties = new Dictionary<string, Tuple<Type, PropertyInfo[]>>();
        /// <summary>
        /// When true, a section element property with no matching column in the definition is set
        /// to null instead of failing the load.
        /// </summary>
        private readonly bool _ignoreMissingColumns;

        /// <summary>
        /// Receives a message and the exception when CanDeserialize fails or a section fails to
        /// load.
        /// </summary>
        public event Action<string, Exception> ExceptionInformation;

        /// <summary>
        /// Used to join columns on write and to split definition and row lines on read, so both
        /// sides must use the same value.
        /// </summary>
        public char Separator
        {
            get; set;
        }

        /// <summary>
        /// The reflection caches are built here once, so later changes to T's shape are not seen by
        /// an existing instance.
        /// </summary>
        public CpSerializer(bool ignoreMissingColumns = false)
        {
            Separator = ';';
            _cpMetaDocumentproperties = GetMetaPropertyInfos();
            GetSectionsPerDocumentProperties();
            _ignoreMissingColumns = ignoreMissingColumns;
        }

        private PropertyInfo[] GetAllPublicProperties(Type cptype)
        {
            return cptype.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty | BindingFlags.SetProperty);
        }

        private List<PropertyInfo> GetMetaPropertyInfos()
        {
            // Only the property type decides meta membership; a string property that is also named
            // like a section is still treated as meta.
            return GetAllPublicProperties(typeof(T)).Where(property => property.PropertyType == typeof(string)).ToList();
        }

        private void GetSectionsPerDocumentProperties()
        {
            // Scans every interface of every property type, so one property can match several
            // times (List<X> has both IList<X> and ICollection<X>).
            foreach (var property in GetAllPublicProperties(typeof(T)))
            {
                foreach (var interfacetype in property.PropertyType.GetInterfaces())
                {
                    if (ValidateCorrectInterface(interfacetype))
                    {
                        // This takes the element type from the matched generic collection interface
                        // of the property type.
                        var genericlisttype = interfacetype.GetGenericArguments()[0];

                        // Element types from the core library module (for example string or int)
                        // are skipped, so List<string> is not a section. The Contains check stops
                        // the second matching interface from adding the same property again, which
                        // would make the dictionary Add throw.
                        if (genericlisttype.Module != typeof(object).Module &&
                            !_cpSectionsPerDocumentProperties.Contains(property))
                        {
                            _cpSectionsPerDocumentProperties.Add(property);
                            _cpSectionProperties.Add(property.Name,
                                new Tuple<Type, PropertyInfo[]>(genericlisttype,
                                    GetAllPublicProperties(genericlisttype)));
                        }
                    }
                }
            }
        }

        private bool ValidateCorrectInterface(Type interfacetype)
        {
            return interfacetype.IsGenericType &&
                   (interfacetype.GetGenericTypeDefinition() == typeof(IList<>) ||
                    interfacetype.GetGenericTypeDefinition() == typeof(ICollection<>));
        }

        /// <summary>
        /// Nothing is written when either argument is null. The whole text is built in memory and
        /// encoded once before any byte reaches the stream.
        /// </summary>
        public void Serialize(Stream stream, T data, Encoding encoding = null)
        {
            if (data == null || stream == null)
            {
                return;
            }

            if (encoding == null)
            {
                // Falls back to the platform default encoding; Deserialize uses the same default,
                // so both sides must pass matching encodings or none.
                encoding = Encoding.Default;
            }

            var sb = new StringBuilder();
            WriteMetaInformations(sb, data);
            WriteHeaderDefinition(sb, data);
            WriteBody(sb, data);
            var buffer = encoding.GetBytes(sb.ToString());

            // The encoding's byte order mark, if it has one, comes first so a reader can detect
            // the encoding.
            if (encoding.GetPreamble().Length > 0)
            {
                stream.Write(encoding.GetPreamble(), 0, encoding.GetPreamble().Length);
            }

            stream.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Null values are skipped entirely, tag included, so on read that property stays at its
        /// default.
        /// </summary>
        private void WriteMetaInformations(StringBuilder sb, T data)
        {
            foreach (var propInfo in _cpMetaDocumentproperties)
            {
                var value = propInfo.GetValue(data);
                if (value == null)
                {
                    continue;
                }

                sb.Append("[" + propInfo.Name + "]");
                sb.Append(Environment.NewLine);

                // A property named "Version" gets a "VersNo=" value line. All other headers get
                // a value line keyed by their property name.
                if (propInfo.Name.Equals("Version", StringComparison.InvariantCultureIgnoreCase))
                {
                    sb.Append("VersNo=" + value);
                }
                else
                {
                    sb.Append(propInfo.Name + "=" + value);
                }

                sb.Append(Environment.NewLine);
            }
        }

        /// <summary>
        /// Writes one line per section as Name=Col1;Col2. Only sections whose current value is a
        /// non-null IList get a line, matching what WriteBody emits.
        /// </summary>
        private void WriteHeaderDefinition(StringBuilder sb, T data)
        {
            sb.Append(Environment.NewLine);
            var tempcolumnnames = new List<string>();
            sb.Append("[DEFINITION]");

            foreach (var prop in _cpSectionsPerDocumentProperties)
            {
                // The is test also fails for null, so an unset collection leaves no definition
                // line.
                if (!(prop.GetValue(data) is System.Collections.IList))
                {
                    continue;
                }

                tempcolumnnames.Clear();
                sb.Append(Environment.NewLine);
                sb.Append(GetPropertyColumnName(prop) + "=");
                foreach (var columnProperty in _cpSectionProperties[prop.Name].Item2)
                {
                    tempcolumnnames.Add(GetPropertyColumnName(columnProperty));
                }

                // For example, a section Items whose elements have Id and Name gives
                // "Items=Id;Name" with the default separator.
                sb.Append(string.Join(Separator.ToString(CultureInfo.InvariantCulture), tempcolumnnames));
            }

            sb.Append(Environment.NewLine);
        }

        private static string GetPropertyColumnName(PropertyInfo property)
        {
            var attribute = property.GetCustomAttribute<CpColumnNameAttribute>();
            if (attribute == null)
            {
                return property.Name;
            }

            return attribute.ColumnName;
        }

        /// <summary>
        /// Each section block starts with a line break. Because the definition already ended with
        /// one, this leaves an empty line, and the reader uses that empty line to find where the
        /// definition ends.
        /// </summary>
        private void WriteBody(StringBuilder sb, T data)
        {
            var buffer = new List<string>();

            foreach (var prop in _cpSectionsPerDocumentProperties)
            {
                var valuelist = prop.GetValue(data) as System.Collections.IList;
                if (valuelist == null)
                {
                    continue;
                }

                sb.Append(Environment.NewLine);
                sb.Append("[" + GetPropertyColumnName(prop) + "]");
                sb.Append(Environment.NewLine);

                foreach (var item in valuelist)
                {
                    buffer.Clear();

                    foreach (var columnProperty in _cpSectionProperties[prop.Name].Item2)
                    {
                        var value = columnProperty.GetValue(item);
                        // Null values become empty fields so every row keeps one field per column.
                        // Values are written with ToString and are not quoted.
                        var outputvalue = value == null ? string.Empty : value.ToString();
                        buffer.Add(outputvalue);
                    }

                    sb.Append(string.Join(Separator.ToString(CultureInfo.InvariantCulture), buffer.ToArray()));
                    sb.Append(Environment.NewLine);
                }
            }
        }

        /// <summary>
        /// Validation steps may throw ValidationException straight to the caller; only section
        /// loading reports through ExceptionInformation before rethrowing.
        /// </summary>
        public T Deserialize(Stream stream, Encoding encoding = null)
        {
            if (encoding == null)
            {
                encoding = Encoding.Default;
            }

            var lines = ReadContentfromFile(stream, encoding);
            var metainformation = ValidateFileMetaInformation(lines);
            var headers = ValidateHeaderInformation(lines);
            var bodydata = ValidateBodyInformation(lines, headers);

            return CreateInternalType(metainformation, headers, bodydata);
        }

        /// <summary>
        /// Runs the same three checks as Deserialize but does not build T, so value conversion and
        /// column matching are not checked here.
        /// </summary>
        public bool CanDeserialize(Stream stream, Encoding encoding = null)
        {
            try
            {
                if (encoding == null)
                {
                    encoding = Encoding.Default;
                }

                var lines = ReadContentfromFile(stream, encoding);
                ValidateFileMetaInformation(lines);
                var headers = ValidateHeaderInformation(lines);
                ValidateBodyInformation(lines, headers);
                return true;
            }
            catch (Exception exception)
            {
                OnErrorReceived("Validation failed", exception);
                return false;
            }
        }

        /// <summary>
        /// Disposing the StreamReader also disposes the passed stream, so the same stream cannot be
        /// read by a second call.
        /// </summary>
        private List<string> ReadContentfromFile(Stream stream, Encoding encoding)
        {
            var lines = new List<string>();

            using (var reader = new StreamReader(stream, encoding))
            {
                while (!reader.EndOfStream)
                {
                    lines.Add(reader.ReadLine());
                }
            }

            return lines;
        }

        /// <summary>
        /// Only lines before [DEFINITION] are scanned. Each bracketed line is a meta tag, and the
        /// line right after it must be key=value.
        /// </summary>
        private Dictionary<string, object> ValidateFileMetaInformation(List<string> lines)
        {
            var metaparameters = new Dictionary<string, object>();

            for (var i = 0; i < lines.Count; i++)
            {
                var line = lines[i].Trim();
                if (line.Equals("[DEFINITION]", StringComparison.InvariantCultureIgnoreCase))
                {
                    break;
                }

                if (string.IsNullOrEmpty(line) || !line.StartsWith("["))
                {
                    continue;
                }

                // Only the value after '=' is used; the key is ignored, so both "VersNo=" and
                // "Name=" lines load.
                var metaname = line.Trim('[', ']');
                // A tag on the last line leaves no next line to read.
                var content = lines[i + 1].Trim();
                // Matching is case-sensitive ordinal here, unlike the case-insensitive
                // [DEFINITION] check.
                var propertyinfo = _cpMetaDocumentproperties.Where(meta => meta.Name.Equals(metaname)).FirstOrDefault();

                if (propertyinfo == null)
                {
                    throw new ValidationException(string.Format("There is no Property for this field:{0}", metaname));
                }

                if (string.IsNullOrEmpty(content))
                {
                    throw new ValidationException(string.Format("Missing content to header {0}", metaname));
                }
                
                // A value containing '=' splits into more than two parts and is rejected.
                var splittedcontent = content.Split('=');

                if (splittedcontent.Length != 2)
                {
                    throw new ValidationException(string.Format("Missing value to header {0}", metaname));
                }

                // All meta properties are strings, so the converter returns the text unchanged.
                var metainformationvaluelist = TypeDescriptor.GetConverter(propertyinfo.PropertyType).ConvertFrom(splittedcontent[1]);
                metaparameters.Add(metaname, metainformationvaluelist);
            }
            return metaparameters;
        }

        private Dictionary<string, List<string>> ValidateHeaderInformation(List<string> lines)
        {
            //Wir suchen den Header-Anfang nach dem Tag [Definition]. 
            //Dies ist an der Stelle int headerstart 
            var headerstart = lines.FindIndex(line => line.Trim().Equals("[DEFINITION]", StringComparison.InvariantCultureIgnoreCase)) + 1;

            //Das Ende der Header-Definition ist immer die erste Leerzeile nach dem Headertag. Das ist die erste einfache int headerend Suche
            var headerend = lines.FindIndex(headerstart, string.IsNullOrEmpty);
            var headerlist = new Dictionary<string, List<string>>();

            //jetzt durchlaufen wir den Header von header-start bis zum header-end
            //Definition ist Header=Definition;Definition ....
            for (var x = headerstart; x < headerend; x++)
            {
                var headercontent = lines[x].Trim();

                if (string.IsNullOrEmpty(headercontent))
                {
                    continue;
                }

                // For example, "Items=Id;Name" splits into "Items" and "Id;Name", and the second
                // part is split again by Separator below.
                var splittedheaders = headercontent.Split('=');

                if (splittedheaders.Length != 2)
                {
                    throw new ValidationException(string.Format("Missing columndefinition from {0}", splittedheaders[0]));
                }

                // Section keys are matched by column name (attribute or property name),
                // case-sensitively.
                if (_cpSectionsPerDocumentProperties.Where(sec => GetPropertyColumnName(sec).Equals(splittedheaders[0])).FirstOrDefault() == null)
                {
                    throw new ValidationException(string.Format("Missing type for section {0}", splittedheaders[0]));
                }

                if (headerlist.ContainsKey(splittedheaders[0]))
                {
                    throw new ValidationException(string.Format("Duplicate sections are not allowed {0}", splittedheaders[0]));
                }

                headerlist.Add(splittedheaders[0], splittedheaders[1].Split(Separator).ToList());
            }

            return headerlist;
        }

        /// <summary>
        /// Returns each section's rows as lists of raw fields, keyed by section name as in the
        /// definition.
        /// </summary>
        private Dictionary<string, List<List<string>>> ValidateBodyInformation(List<string> lines, Dictionary<string, List<string>> headers)
        {
            var returnvalue = new Dictionary<string, List<List<string>>>();

            foreach (var header in headers)
            {
                var bodystart = lines.FindIndex(line => line.Trim().Equals("[" + header.Key + "]", StringComparison.InvariantCultureIgnoreCase)) + 1; //+1 für den Startdelimiter [XYZ] des Bodys
                // Only truly empty lines end a section; a line with just spaces is read as a row.
                var bodyend = lines.FindIndex(bodystart, string.IsNullOrEmpty);

                if (bodyend == -1) //hatten wir noch nie...ist aber sicherer als Wahr da Bumm geben würde
                {
                    // The last section in the input may have no closing empty line, so its rows
                    // run to the end of the lines.
                    bodyend = lines.Count;
                }

                var bodyvaluelist = new List<List<string>>();

                for (var i = bodystart; i < bodyend; i++)
                {
                    var datarow = lines[i].Split(Separator).ToList();

                    // Rows with fewer fields than the definition are rejected; extra trailing
                    // fields are accepted and ignored on load.
                    if (header.Value.Count > datarow.Count)
                    {
                        throw new ValidationException(string.Format("There is something wrong in section {0} between Header fields {1} and DataSection fields {2}", header.Key, header.Value.Count, datarow.Count));
                    }

                    bodyvaluelist.Add(datarow);
                }

                returnvalue.Add(header.Key, bodyvaluelist);
            }

            return returnvalue;
        }

        /// <summary>
        /// Sets the meta values, then fills one List&lt;element&gt; per section that appears in the
        /// definition. Sections absent from the file keep whatever value new T() gave them.
        /// </summary>
        private T CreateInternalType(Dictionary<string, object> metainformation, Dictionary<string, List<string>> definitions, Dictionary<string, List<List<string>>> bodydata)
        {
            var t = new T();

            foreach (var propInfo in _cpMetaDocumentproperties)
            {
                if (metainformation.ContainsKey(propInfo.Name))
                {
                    propInfo.SetValue(t, metainformation[propInfo.Name]);
                }
            }

            foreach (var prop in _cpSectionsPerDocumentProperties)
            {
                // Section properties are looked up by column name in the file but by property name
                // in _cpSectionProperties.
                if (!definitions.ContainsKey(GetPropertyColumnName(prop)))
                {
                    continue;
                }

                try
                {
                    var props = _cpSectionProperties[prop.Name];
                    // The property's type must accept a List<element> value, or SetValue below
                    // throws and is reported.
                    var genericlist = CreateGenericListBy(props.Item1);

                    for (var i = 0; i < bodydata[GetPropertyColumnName(prop)].Count; i++)
                    {
                        // Each element type needs a public parameterless constructor.
                        var genericrow = Activator.CreateInstance(props.Item1);

                        foreach (var innerprop in props.Item2)
                        {
                            var columnName = GetPropertyColumnName(innerprop);
                            // Column lookup ignores case and position, so file columns may be in
                            // any order. For example, with definition ["Name","Id"] and row "a;7",
                            // Id gets index 1 and converts "7" to 7.
                            var valueIndex = definitions[GetPropertyColumnName(prop)].FindIndex(x => x.Equals(columnName, StringComparison.CurrentCultureIgnoreCase));
                            object propvalue = null;

                            if (valueIndex == -1)
                            {
                                if (!_ignoreMissingColumns)
                                {
                                    throw new ValidationException(string.Format("Columname {0} in Section {1} not found in cp file", columnName, props.Item1.Name));
                                }
                            }
                            else
                            {
                                propvalue = TypeDescriptor.GetConverter(innerprop.PropertyType).ConvertFrom(bodydata[GetPropertyColumnName(prop)][i][valueIndex]);
                            }

                            // With ignoreMissingColumns on, a missing column sets null on that
                            // property.
                            innerprop.SetValue(genericrow, propvalue);
                        }

                        genericlist.Add(genericrow);
                    }

                    prop.SetValue(t, genericlist);
                }
                catch (Exception e)
                {
                    OnErrorReceived(string.Format("Loading of section {0} failed", prop.Name), e);
                    // Rethrows the original exception after notifying subscribers, so Deserialize
                    // still fails.
                    throw;
                }
            }

            return t;
        }

        private System.Collections.IList CreateGenericListBy(Type t)
        {
            // Builds a List<T> for an element type known only at runtime, returned through the
            // non-generic IList so rows can be added as object.
            return (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(t));
        }

        private void OnErrorReceived(string errormessage, Exception exception)
        {
            // Without a subscriber, nothing is told here; Deserialize still throws the error and
            // CanDeserialize returns false.
            ExceptionInformation?.Invoke(errormessage, exception);
        }

    }

    /// <summary>
    /// Thrown for format problems found while reading a file.
    /// </summary>
    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message)
        {
        }
    }
}
