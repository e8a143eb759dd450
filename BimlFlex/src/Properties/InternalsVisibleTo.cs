using System.Runtime.CompilerServices;

// The tests set the context's global filter as the controllers do.
[assembly: InternalsVisibleTo("Server.Tests")]
