using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides compile-time substitutions for common build-generated values, as an alternative
/// to using reflection to retrieve this information at runtime.
/// </summary>
[GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// A string representation of the build's configuration.
    /// </summary>
    internal const string AssemblyConfiguration = "ZaltaVex Desktop Client - Release";
    /// <summary>The assembly file version.</summary>
    internal const string AssemblyFileVersion = "10.4.5674.0";
    /// <summary>The assembly informational version.</summary>
    internal const string AssemblyInformationalVersion = "10.4.5674+fcbf2a4bb4";
    /// <summary>The assembly name, which may differ from the project name.</summary>
    internal const string AssemblyName = "Licensing.Zaltavex";
    /// <summary>The friendly name assigned to the assembly.</summary>
    internal const string AssemblyTitle = "Licensing.Zaltavex";
    /// <summary>The assembly version.</summary>
    internal const string AssemblyVersion = "10.4.0.0";
    /// <summary>
    /// The commit ID expressly included in the version string.
    /// </summary>
    internal const string GitCommitId = "fcbf2a4bb4921735c402751e34f01985b7bf0170";
    /// <summary>
    /// Indicates whether this is a prerelease version.
    /// </summary>
    internal const bool IsPrerelease = false;
    /// <summary>
    /// Indicates whether this is a public release.
    /// </summary>
    internal const bool IsPublicRelease = true;
    /// <summary>
    /// The default namespace of the project.
    /// </summary>
    internal const string RootNamespace = "Licensing.Zaltavex";
    /// <summary>The git commit author's date (UTC) of the commit that this project was compiled with.</summary>
    internal static readonly System.DateTime GitCommitAuthorDate = new DateTime(639222008600000000, DateTimeKind.Utc);
    /// <summary>
    /// The git commit date (UTC) of the commit that this project was compiled with.
    /// </summary>
    internal static readonly System.DateTime GitCommitDate = new DateTime(639222008600000000, DateTimeKind.Utc);
}
