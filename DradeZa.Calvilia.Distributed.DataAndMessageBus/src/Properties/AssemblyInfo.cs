using System.Runtime.CompilerServices;

// The publication and coherent-set details of the data event args are internal, for use by the feed services.
[assembly: InternalsVisibleTo("DradeZa.Feed.Infrastructure")]
[assembly: InternalsVisibleTo("DradeZa.Feed.Services")]
[assembly: InternalsVisibleTo("DradeZa.Feed.Publisher.Api")]
