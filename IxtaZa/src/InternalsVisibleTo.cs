// The test project calls the engines (CL_Ve, TabPLD, TabTaoDiem) that are internal to IxtaZa.dll.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("IxtaZa.Tests")]
