namespace MelbeVex.Ui.Infrastructure.Config
{
    /// <summary>
    /// A named backend address (host[:port], no scheme) kept in the UI settings file.
    /// </summary>
    public class UiConnection
    {
        /// <summary>
        /// For the XML serializer.
        /// </summary>
        public UiConnection()
        {
        }

        public UiConnection(string name, string connectionString)
        {
            Name = name;
            ConnectionString = connectionString;
        }

        public string Name { get; set; }

        public string ConnectionString { get; set; }
    }
}
