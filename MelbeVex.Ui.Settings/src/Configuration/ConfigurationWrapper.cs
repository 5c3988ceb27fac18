/*
 * Holds the UI shell's settings in memory: named connection strings, the current connection name,
 * client export and output paths, and PDF options. The constructor builds the per-user folder
 * paths, creates the folder, and loads the settings once from an XML file there. Every setter
 * changes only the in-memory object. Nothing reaches disk until SaveUiSettings rewrites the whole
 * file. Loading and saving lock on the same serializer instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using MelbeVex.Ui.Infrastructure.Config;
using ServiceContracts.Print;

namespace MelbeVex.Ui.Settings.Configuration
{
	/// <inherit />
	public class ConfigurationWrapper : IConfigurationWrapper
	{
		private const string COMPANY_NAME = "NordhavenSystems";
		private const string UI_SHELL_NAME = "FSManagerUiShell";
		private readonly string _configFullFilename;
		private readonly string _localTempFolder;
		private readonly string _localCompanyFolder;
		private readonly UiSettings _uiSettings;
		private readonly XmlSerializer _xmlSerializer;

		/// <inheritdoc />
		public ConfigurationWrapper()
		{
			_localCompanyFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), COMPANY_NAME);
			_localTempFolder = Path.Combine(_localCompanyFolder, UI_SHELL_NAME);
			// GetLocalTempFolder returns the field assigned just above, so the two path fields
			// must be set before this call.
			var localTempFolder = GetLocalTempFolder();

			if (!Directory.Exists(localTempFolder))
				Directory.CreateDirectory(localTempFolder);

			_configFullFilename = Path.Combine(localTempFolder, $"{UI_SHELL_NAME}.config");
			_xmlSerializer = new XmlSerializer(typeof(UiSettings));
			// Must stay last: LoadUiSettings reads both _configFullFilename and _xmlSerializer.
			_uiSettings = LoadUiSettings();
		}

		/// <inheritdoc />
		public IList<UiConnection> GetAllConnections()
		{
			return GetConnections().ToList();
		}

		/// <inheritdoc />
		public string GetConnection(string name)
		{
			var item = GetItem(name);

			return item != null ? item.ConnectionString : string.Empty;
		}

		/// <inheritdoc />
		public string GetCurrentConnection()
		{
			var connectionString = GetConnection(_uiSettings.Current);

			// A missing name already yields an empty string, and a stored null connection string
			// is also turned into an empty string here.
			return !string.IsNullOrEmpty(connectionString) ? connectionString : string.Empty;
		}

		/// <inheritdoc />
		public string GetLocalCompanyFolder()
		{
			return _localCompanyFolder;
		}

		/// <inheritdoc />
		public string GetLocalTempFolder()
		{
			return _localTempFolder;
		}

		/// <inheritdoc />
		public UiSettings GetUiSettings()
		{
			return _uiSettings;
		}

		/// <inheritdoc />
		public bool IsRemoteConnected()
		{
			var currentConection = GetCurrentConnection();
			return !string.IsNullOrEmpty(currentConection) && !(currentConection.ToLower().Contains("localhost") || currentConection.Contains("127.0.0.1"));
		}

		/// <inheritdoc />
		public void RemoveConnection(string name)
		{
			var item = GetItem(name);

			if (item != null)
				_uiSettings.Connections.Remove(item);
		}

		/// <inheritdoc />
		public void SaveUiSettings()
		{
			// Opening a StreamWriter on the path replaces any existing file.
			lock (_xmlSerializer)
			{
				using (var stream = new StreamWriter(_configFullFilename))
				{
					_xmlSerializer.Serialize(stream, _uiSettings);
				}
			}
		}

		/// <inheritdoc />
		public void SetConnection(string name, string connectionString)
		{
			var item = GetItem(name);
			if (item != null)
			{
				_uiSettings.Connections.Remove(item);
			}

			// The new entry is appended, so a replaced connection moves to the end of the list.
			// Only the first entry with a matching name is removed.
			_uiSettings.Connections.Add(new UiConnection(name, connectionString));
		}

		/// <inheritdoc />
		public void SetCurrentConnection(string name)
		{
			_uiSettings.Current = name;
		}

		/// <inheritdoc />
		public void SetOdfClientExportPath(string path)
		{
			_uiSettings.OdfClientExportPath = path;
		}

		/// <inheritdoc />
		public void SetPdfClientOutputPath(string path)
		{
			_uiSettings.PdfClientOutputPath = path;
		}

		/// <inheritdoc />
		public void SetPdfPrintApproach(PrintApproach approach)
		{
			_uiSettings.PdfPrintApproach = approach;
		}

		/// <inheritdoc />
		public void SetSavePdfOnClient(bool savePdf)
		{
			_uiSettings.SavePdfOnClient = savePdf;
		}

		/// <inheritdoc />
		public void SetSkatingArchiveClientDownloadPath(string path)
		{
			_uiSettings.SkatingArchiveClientDownloadPath = path;
		}

		private IEnumerable<UiConnection> GetConnections()
		{
			return _uiSettings.Connections.Cast<UiConnection>();
		}

		private static UiSettings GetDefault()
		{
			var settings = new UiSettings();
			// The default connection is named after the default Current value, so
			// GetCurrentConnection resolves it without any saved file.
			settings.Connections.Add(new UiConnection(settings.Current, settings.FsManagerAddress));
			return settings;
		}

		private UiConnection GetItem(string name)
		{
			// The comparison is ordinal and case-sensitive, and the first match wins.
			return GetConnections().FirstOrDefault(connection => string.Equals(connection.Name, name));
		}

		private UiSettings LoadUiSettings()
		{
			// A missing file yields defaults without writing anything. The file appears only after
			// SaveUiSettings.
			if (!File.Exists(_configFullFilename))
			{
				return GetDefault();
			}

			lock (_xmlSerializer)
			{
				using (var stream = new StreamReader(_configFullFilename))
				{
					// A null result falls back to defaults. Malformed XML makes Deserialize throw
					// out of the constructor.
					return _xmlSerializer.Deserialize(stream) as UiSettings ?? GetDefault();
				}
			}
		}
	}
}
