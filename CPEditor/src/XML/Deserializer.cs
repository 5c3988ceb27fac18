/*
 * Locates the settings file as CPEditor\Settings.xml under the user's application data folder and
 * reads it into a Settings object.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using CPEditor.EditorSettings;

namespace CPEditor.XML
{
    public static class Deserializer
    {
        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        public static readonly string SettingsFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CPEditor", "Settings.xml");

        /// <summary>
        /// Reads the settings file; a missing or unreadable file gives default settings.
        /// </summary>
        public static Settings DesirializeConfigFromXml()
        {
            if (!File.Exists(SettingsFile))
                return new Settings();
            try
            {
                using (FileStream stream = File.OpenRead(SettingsFile))
                {
                    // XmlSerializer reports malformed XML as InvalidOperationException, which is
                    // caught below; other failures, such as denied file access, still propagate.
                    return (Settings) new XmlSerializer(typeof(Settings)).Deserialize(stream) ?? new Settings();
                }
            }
            catch (InvalidOperationException)
            {
                return new Settings();
            }
        }
    }
}
