using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("AppExample")]
[assembly: InternalsVisibleTo("Enterprise.Tests")]
