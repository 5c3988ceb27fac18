using System.Runtime.CompilerServices;

// The internal publisher contracts are implemented by the publisher API part.
[assembly: InternalsVisibleTo("DradeZa.Feed.Publisher.Api")]
