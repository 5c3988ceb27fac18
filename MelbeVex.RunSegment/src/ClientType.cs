namespace MelbeVex.RunSegment
{
    /// <summary>
    /// Client names and access groups for <see cref="MelbeVex.Infrastructure.AuthorizeClientsAttribute" />;
    /// const strings so they can be joined in attribute arguments.
    /// </summary>
    public static class ClientType
    {
        public const string ReadAccess = MelbeVex.Infrastructure.AuthorizeClientsAttribute.READ_ACCESS;
        public const string UI = "UI";
        public const string Announcer = "Announcer";
    }
}
