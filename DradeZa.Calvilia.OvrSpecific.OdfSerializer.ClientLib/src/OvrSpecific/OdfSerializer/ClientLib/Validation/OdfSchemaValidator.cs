/*
 * Validates an XML document against an XSD whose xs:include tree is supplied as streams keyed by
 * schemaLocation text. The file-based overloads call DiscoverDependencies to open one stream per
 * included location, then validate, then dispose those streams. Every overload ends in the
 * stream-based Validate, which builds reader settings from LoadSchemaTree, reads the document to
 * its end and collects each validation event. A missing dependency is logged and leaves the
 * settings without schemas.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Validation
{
  public class OdfSchemaValidator
  {
    #region Fields

    /// <summary>
    /// Used only to log a missing schema file or an incomplete dependency tree; those paths return
    /// null instead of throwing.
    /// </summary>
    private readonly ILoggingManager _loggingManager;

    #endregion

    #region Constructor

    public OdfSchemaValidator(ILoggingManager loggingManage)
    {
      Guard.ArgumentNotNull(loggingManage, nameof(loggingManage));

      _loggingManager = loggingManage;
    }

    #endregion

    #region Methods

    public OdfSchemaValidationResult Validate(FileInfo xsdSchema, FileInfo xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotFileNotFound(xsdSchema, nameof(xsdSchema));

      Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));
      Guard.ArgumentNotFileNotFound(xmlArtifact, nameof(xmlArtifact));

      using (var xsdSchemaStream = new FileStream(xsdSchema.FullName, FileMode.Open, FileAccess.Read))
      using (var xmlArtifactStream = new FileStream(xmlArtifact.FullName, FileMode.Open, FileAccess.Read))
      {
        // Opens one FileStream per included location; they must stay open until the inner Validate
        // has read them, which is why disposal comes after it.
        var dependencies = DiscoverDependencies(xsdSchema);

        var result = Validate(xsdSchemaStream, dependencies, xmlArtifactStream);

        // The discovered streams belong to this method, so it releases them here once validation
        // is done.
        foreach (var dependency in dependencies.Values)
        {
          dependency.Dispose();
        }

        return result;
      }
    }

    /// <summary>
    /// Same flow as the two-file overload, except that the caller keeps the document stream, which
    /// is read from its current position and not disposed here.
    /// </summary>
    public OdfSchemaValidationResult Validate(FileInfo xsdSchema, Stream xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotFileNotFound(xsdSchema, nameof(xsdSchema));

      Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));

      using (var xsdSchemaStream = new FileStream(xsdSchema.FullName, FileMode.Open, FileAccess.Read))
      {
        var dependencies = DiscoverDependencies(xsdSchema);

        var result = Validate(xsdSchemaStream, dependencies, xmlArtifact);

        foreach (var dependency in dependencies.Values)
        {
          dependency.Dispose();
        }

        return result;
      }
    }

    public OdfSchemaValidationResult Validate(FileInfo xsdSchema, string xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotFileNotFound(xsdSchema, nameof(xsdSchema));

      Guard.ArgumentNotNullOrEmpty(xmlArtifact, nameof(xmlArtifact));

      using(var xsdSchemaStream = new FileStream(xsdSchema.FullName, FileMode.Open, FileAccess.Read))
      {
        var dependencies = DiscoverDependencies(xsdSchema);

        var result = Validate(xsdSchemaStream, dependencies, xmlArtifact);

        foreach (var dependency in dependencies.Values)
        {
          dependency.Dispose();
        }

        return result;
      }
    }

    /// <summary>
    /// The dictionary must be keyed by the schemaLocation text exactly as written in each
    /// xs:include, because ReadSchemaDependencies looks streams up by that string; the caller owns
    /// and disposes them.
    /// </summary>
    public OdfSchemaValidationResult Validate(Stream xsdSchema, IDictionary<string, Stream> dependencies, FileInfo xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotNull(dependencies, nameof(dependencies));

      Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));
      Guard.ArgumentNotFileNotFound(xmlArtifact, nameof(xmlArtifact));

      using (var xmlArtifactStream = new FileStream(xmlArtifact.FullName, FileMode.Open, FileAccess.Read))
      {
        return Validate(xsdSchema, dependencies, xmlArtifactStream);
      }
    }

    public OdfSchemaValidationResult Validate(Stream xsdSchema, IDictionary<string, Stream> dependencies, string xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotNull(dependencies, nameof(dependencies));
      Guard.ArgumentNotNullOrEmpty(xmlArtifact, nameof(xmlArtifact));

      using (var xmlStream = new MemoryStream(Encoding.UTF8.GetBytes(xmlArtifact)))
      {
        return Validate(xsdSchema, dependencies, xmlStream);
      }
    }

    public OdfSchemaValidationResult Validate(Stream xsdSchema, IDictionary<string, Stream> dependencies, Stream xmlArtifact)
    {
      Guard.ArgumentNotNull(xsdSchema, nameof(xsdSchema));
      Guard.ArgumentNotNull(dependencies, nameof(dependencies));
      Guard.ArgumentNotNull(xmlArtifact, nameof(xmlArtifact));

      // Parses the schema stream and the dependency streams up front, so each must be positioned
      // at the start of its schema.
      var xmlReaderSettings = GetValidationSettings(xsdSchema, dependencies);

      var validationList = new List<OdfElementValidation>();
      // Stays Warning unless an Error event arrives: for events Warning, Error, Warning the result
      // is Error, and with no events it is still Warning.
      var highestSeverity = XmlSeverityType.Warning;

      // Attached before XmlReader.Create, which takes its settings at that point; the closure
      // fills the local list and severity.
      xmlReaderSettings.ValidationEventHandler += delegate (object sender, ValidationEventArgs e)
      {
        validationList.Add(
          new OdfElementValidation(e.Message, e.Severity));

        if (e.Severity == XmlSeverityType.Error && e.Severity != highestSeverity)
        {
          highestSeverity = XmlSeverityType.Error;
        }
      };

      // Reading every node to the end is what drives validation; malformed XML surfaces as an
      // XmlException from Read rather than as an event.
      using (var reader = XmlReader.Create(xmlArtifact, xmlReaderSettings))
      {
        while (reader.Read()) ;
      }

      var retVal = new OdfSchemaValidationResult(validationList)
      {
        HighestSeverity = highestSeverity
      };

      return retVal;
    }

    /// <summary>
    /// Walks xs:include entries breadth-first from the root, resolving every location against the
    /// root schema's folder rather than the including schema's, and returns open streams keyed by
    /// location text that the caller must dispose.
    /// </summary>
    public Dictionary<string, Stream> DiscoverDependencies(FileInfo xsdRootSchema)
    {
      Guard.ArgumentNotNull(xsdRootSchema, nameof(xsdRootSchema));
      Guard.ArgumentNotFileNotFound(xsdRootSchema, nameof(xsdRootSchema));

      var retVal = new Dictionary<string, Stream>();

      var parentSchema = ReadSchema(xsdRootSchema.FullName);

      var xsdFolder = xsdRootSchema.DirectoryName;

      var schemaStack = new Queue<XmlSchema>();
      schemaStack.Enqueue(parentSchema);

      while (schemaStack.Count > 0)
      {
        var schema = schemaStack.Dequeue();

        var schemaIncludes = schema.Includes
                .Cast<XmlSchemaInclude>()
                .Select(oneDep => oneDep.SchemaLocation);

        foreach(var oneSchemaDep in schemaIncludes)
        {
          // Skipping known keys also keeps a cycle, such as A including B including A, from
          // looping forever.
          if (retVal.ContainsKey(oneSchemaDep))
          {
            continue;
          }

          // Parsed from a separate handle so the stream stored below is still at position zero for
          // the later validation read.
          var oneSchema = ReadSchema(Path.Combine(xsdFolder, oneSchemaDep));

          var oneSchemaDepFileStream = new FileStream(Path.Combine(xsdFolder, oneSchemaDep), FileMode.Open, FileAccess.Read);

          // Each location is opened once, even when several schemas include it.
          retVal.Add(oneSchemaDep, oneSchemaDepFileStream);

          schemaStack.Enqueue(oneSchema);
        }
      }

      return retVal;
    }

    #region Root Logic

    private XmlReaderSettings GetValidationSettings(Stream xsdSchema, IDictionary<string, Stream> dependencies)
    {
      var settings = new XmlReaderSettings();
      
      var schemas = LoadSchemaTree(xsdSchema, dependencies);
      foreach (var oneSchema in schemas)
      {
        settings.Schemas.Add(oneSchema);
      }

      settings.ValidationType = ValidationType.Schema;
      settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings;

      return settings;
    }

    private IEnumerable<XmlSchema> LoadSchemaTree(
      Stream xsdSchema, IDictionary<string, Stream> dependencies)
    {
      var parentSchema = ReadSchema(xsdSchema);
      if (parentSchema == null)
      {
        return Enumerable.Empty<XmlSchema>();
      }

      var schemaTree = ReadSchemaDependencies(parentSchema, dependencies);
      if (schemaTree == null)
      {
        return Enumerable.Empty<XmlSchema>();
      }

      return schemaTree;
    }

    #endregion

    #region Helper Functions

    /// <summary>
    /// Parses without a validation handler, so schema syntax errors raise an exception instead of
    /// being collected.
    /// </summary>
    private static XmlSchema ReadSchema(Stream xsdSchema)
    {
      using (var reader = XmlReader.Create(xsdSchema))
      {
        var parentSchema = XmlSchema.Read(reader, null);
        return parentSchema;
      }
    }

    /// <summary>
    /// Returns null and logs when the file is absent; otherwise the file is held open only while it
    /// is parsed.
    /// </summary>
    private XmlSchema ReadSchema(string xsdFileName)
    {
      if (!File.Exists(xsdFileName))
      {
        _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error($"Cannot find XSD Schema file: {xsdFileName}");
        return null;
      }

      using(var xsdSchema = new FileStream(xsdFileName, FileMode.Open, FileAccess.Read))
      {
        return ReadSchema(xsdSchema);
      }
    }

    /// <summary>
    /// Mirrors the breadth-first walk of DiscoverDependencies so the same location strings are
    /// looked up, returning the parent followed by its includes in discovery order.
    /// </summary>
    private XmlSchemas ReadSchemaDependencies(XmlSchema parent, IDictionary<string, Stream> dependencies)
    {
      var retVal = new XmlSchemas() { parent };
      var seenLocations = new HashSet<string>();

      var schemaStack = new Queue<XmlSchema>();
      schemaStack.Enqueue(parent);

      while(schemaStack.Count > 0)
      {
        var schema = schemaStack.Dequeue();

        var schemaIncludes = schema.Includes.Cast<XmlSchemaInclude>();

        foreach(var oneSchemaDependency  in schemaIncludes)
        {
          // HashSet.Add returns false for a repeat, so each stream is parsed once; a second read
          // of an already consumed stream would find it at its end.
          if (!seenLocations.Add(oneSchemaDependency.SchemaLocation))
          {
            continue;
          }

          dependencies.TryGetValue(oneSchemaDependency.SchemaLocation, out Stream oneSchemaStream);
          // One missing key makes the whole tree unusable, and the null makes LoadSchemaTree fall
          // back to no schemas at all.
          if (oneSchemaStream == null)
          {
            _loggingManager.CalviliaFrameworkLoggingApplicationHandler.Error("Partial dependency tree. Aborting");
            return null;
          }

          var oneDependency = ReadSchema(oneSchemaStream);

          retVal.Add(oneDependency);
          schemaStack.Enqueue(oneDependency);
        }        
      }

      return retVal;
    }
    #endregion

    #endregion
  }
}
