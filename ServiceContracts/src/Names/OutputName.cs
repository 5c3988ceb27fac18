namespace ServiceContracts.Names
{
    /// <summary>
    /// One name text labelled with its output type.
    /// </summary>
    public class OutputName
    {
        public string Content { get; set; }

        /// <summary>
        /// This is the output type to show which name is stored with the type of it
        /// e.g. given name followed by family name -> type given_family
        /// </summary>
        public OutputNamesType OutputType { get; set; }
    }
}
