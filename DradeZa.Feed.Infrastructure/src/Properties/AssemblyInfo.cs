using System.Runtime.CompilerServices;

// The internal service contracts are implemented by the feed service and publisher parts.
[assembly: InternalsVisibleTo("DradeZa.Feed.Services")]
[assembly: InternalsVisibleTo("DradeZa.Feed.Publisher.Api")]
[assembly: InternalsVisibleTo("DradeZa.Feed.Publisher.Infrastructure")]
