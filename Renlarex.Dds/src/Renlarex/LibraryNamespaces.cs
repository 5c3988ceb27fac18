// Missing pieces of the vendored DDS library: namespaces and static helper classes that the
// library's files (and the generated type support built on it) import, but whose members they
// do not use. Each namespace holds one marker or the imported class, so the imports resolve.
namespace Renlarex.Debug
{
    /// <summary>Debug helpers imported with "using static"; no member is used.</summary>
    public static class ConnextDebug
    {
    }
}

namespace Renlarex.Core
{
    /// <summary>Helpers imported with "using static"; no member is used.</summary>
    public static class Utils
    {
    }
}

namespace Renlarex.Config
{
}

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>Marshaling helpers imported with "using static"; no member is used.</summary>
    public static class InternalMarshalers
    {
    }
}

namespace Renlarex.Dds.NativeInterface
{
    /// <summary>Type helpers imported with "using static"; no member is used.</summary>
    public static class DdsTypesUtility
    {
    }
}

namespace Renlarex.Dds.NativeInterface.Generated
{
    /// <summary>Native entry points imported with "using static"; no member is used.</summary>
    public static class NativeMethods
    {
    }
}

namespace Renlarex.Dds.NativeInterface.Exceptions
{
    /// <summary>Exception helpers imported with "using static"; no member is used.</summary>
    public static class DdsExceptionExt
    {
    }
}

namespace Renlarex.Dds.Core
{
    /// <summary>Generic helpers imported under an alias; no member is used.</summary>
    public static class GenericHelpers
    {
    }

    /// <summary>Justification texts for suppressed code-analysis messages.</summary>
    internal static class CommonJustifications
    {
        internal const string MatchesConnext = "The name matches the native API.";
    }
}

namespace Renlarex.Dds.Core.Detail { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Core.Utils { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Core.Builtin { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Core.Data { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Core.Internal { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Core.AsyncWaiter { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Infrastructure { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Typed { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.Utils { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.NativeInterface.Infrastructure { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.NativeInterface.Impl { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.NativeInterface.Typed { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.NativeInterface.Cdr { internal static class NamespaceMarker { } }
namespace Renlarex.Dds.NativeInterface.Serialization { internal static class NamespaceMarker { } }
namespace Renlarex.Types.Untyped { internal static class NamespaceMarker { } }
namespace Renlarex.Types.Sequences { internal static class NamespaceMarker { } }
