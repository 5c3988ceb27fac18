using System.Runtime.CompilerServices;

// The publisher API part builds on the internal feed services.
[assembly: InternalsVisibleTo("DradeZa.Feed.Publisher.Api")]
