using System;

[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
internal static class ThisAssembly
{
    /// <summary>
    /// The <c>Configuration</c> MSBuild property.
    /// </summary>
    internal const string AssemblyConfiguration = "ZaltaVex Desktop Client - Release";

    /// <summary>
    /// The version encoded in the assembly's <see cref="System.Reflection.AssemblyFileVersionAttribute" />.
    /// </summary>
    internal const string AssemblyFileVersion = "10.4.5674.0";

    /// <summary>
    /// The version encoded in the assembly's <see cref="System.Reflection.AssemblyInformationalVersionAttribute" />.
    /// </summary>
    internal const string AssemblyInformationalVersion = "10.4.5674+fcbf2a4bb4";

    /// <summary>
    /// The <c>AssemblyName</c> MSBuild property.
    /// </summary>
    internal const string AssemblyName = "ExCSS";

    /// <summary>
    /// The <c>AssemblyTitle</c> MSBuild property.
    /// </summary>
    internal const string AssemblyTitle = "ExCSS";

    /// <summary>
    /// The version encoded in the assembly's <see cref="System.Reflection.AssemblyVersionAttribute" />.
    /// </summary>
    /// <remarks>
    /// Assembly versions only include major and minor components.
    /// We still want to show the full version as a descriptive version
    /// so it is stored as <see cref="AssemblyInformationalVersion" /> instead.
    /// </remarks>
    internal const string AssemblyVersion = "10.4.0.0";

    /// <summary>
    /// The git object ID (if available).
    /// </summary>
    internal const string GitCommitId = "fcbf2a4bb4921735c402751e34f01985b7bf0170";

    /// <summary>
    /// A value indicating whether this build is a prerelease.
    /// </summary>
    internal const bool IsPrerelease = false;

    /// <summary>
    /// A value indicating whether this build was produced from an officially tagged release.
    /// </summary>
    internal const bool IsPublicRelease = true;

    /// <summary>
    /// The <c>RootNamespace</c> MSBuild property.
    /// </summary>
    internal const string RootNamespace = "ExCSS";

    /// <summary>
    /// The author date of the top commit.
    /// </summary>
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(639222008600000000L, DateTimeKind.Utc);

    /// <summary>
    /// The date of the top commit.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(639222008600000000L, DateTimeKind.Utc);
}
