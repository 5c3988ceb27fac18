// Stands in for the OMG DDS C# API: namespaces that generated files import without using
// any of their types. Each holds one marker type so that the namespace exists for importers.
namespace Omg.Types.ObjectModel
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.Types.ObjectModel.Typing
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.Types.Support
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.DataDistributionService.Topic
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.DataDistributionService.Foundation
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.Dds.Topic
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.Dds.Content
{
	internal static class NamespaceMarker
	{
	}
}

namespace Omg.Core
{
	internal static class NamespaceMarker
	{
	}
}
