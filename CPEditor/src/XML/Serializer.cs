using System.IO;
using System.Xml.Serialization;
using CPEditor.EditorSettings;

namespace CPEditor.XML
{
    public static class Serializer
    {
        /// <summary>
        /// Writes the settings to the user's CPEditor settings file, creating its folder.
        /// </summary>
        public static void SerializeConfigToXml(Settings settings)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Deserializer.SettingsFile));
            using (FileStream stream = File.Create(Deserializer.SettingsFile))
            {
                new XmlSerializer(typeof(Settings)).Serialize(stream, settings);
            }
        }
    }
}
