using System.Reflection;

[assembly: AssemblyTitle("ObviVel Excel Add-in V3.1")]
[assembly: AssemblyVersion("22.11.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Excel4Cytetia.Tests")]
