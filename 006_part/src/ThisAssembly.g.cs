[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
	internal const string AssemblyConfiguration = "ZaltaVex Desktop Client - Release";
	internal const string AssemblyFileVersion = "10.4.5674.0";
	internal const string AssemblyInformationalVersion = "10.4.5674+fcbf2a4bb4";
	internal const string AssemblyName = "IconsLibrary";
	internal const string AssemblyTitle = "IconsLibrary";
	internal const string AssemblyVersion = "10.4.0.0";
	internal const string GitCommitId = "fcbf2a4bb4921735c402751e34f01985b7bf0170";
	internal static readonly System.DateTime GitCommitAuthorDate = new System.DateTime(639222008600000000L, System.DateTimeKind.Utc);
	internal static readonly System.DateTime GitCommitDate = new System.DateTime(639222008600000000L, System.DateTimeKind.Utc);
	internal const bool IsPrerelease = false;
	internal const bool IsPublicRelease = true;
	internal const string RootNamespace = "IconsLibrary";
}
