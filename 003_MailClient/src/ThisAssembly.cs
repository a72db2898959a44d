using System;
using System.Diagnostics.CodeAnalysis;

/// <summary>
/// Provides compile-time constants mirroring important metadata about this compilation/assembly.
/// </summary>
[ExcludeFromCodeCoverage]
[System.CodeDom.Compiler.GeneratedCode("Nerdbank.GitVersioning.Tasks", "3.7.115.8147")]
internal static class ThisAssembly {
    /// <summary>A constant representing the value of the AssemblyConfiguration attribute on this assembly.</summary>
    internal const string AssemblyConfiguration = "ZaltaVex Desktop Client - Release";
    /// <summary>A constant representing the value of the AssemblyFileVersion attribute on this assembly.</summary>
    internal const string AssemblyFileVersion = "10.4.5674.0";
    /// <summary>A constant representing the value of the AssemblyInformationalVersion attribute on this assembly.</summary>
    internal const string AssemblyInformationalVersion = "10.4.5674+fcbf2a4bb4";
    /// <summary>A constant representing the value of the AssemblyName attribute on this assembly.</summary>
    internal const string AssemblyName = "ZaltaVex Desktop Client";
    /// <summary>A constant representing the value of the AssemblyTitle attribute on this assembly.</summary>
    internal const string AssemblyTitle = "ZaltaVex Desktop Client";
    /// <summary>A constant representing the value of the AssemblyVersion attribute on this assembly.</summary>
    internal const string AssemblyVersion = "10.4.0.0";
    /// <summary>A constant representing the Git commit ID of the HEAD commit from when this assembly was built.</summary>
    internal const string GitCommitId = "fcbf2a4bb4921735c402751e34f01985b7bf0170";
    /// <summary>A constant representing whether this build is a prerelease.</summary>
    internal const bool IsPrerelease = false;
    /// <summary>A constant representing whether this build is a public release.</summary>
    internal const bool IsPublicRelease = true;
    /// <summary>A constant representing the root namespace of the project that generated this assembly.</summary>
    internal const string RootNamespace = "MailClient";

    /// <summary>
    /// The author date of the HEAD commit when this assembly was built. This value has a DateTimeKind.Utc.
    /// </summary>
    internal static readonly DateTime GitCommitAuthorDate = new DateTime(639222008600000000, DateTimeKind.Utc);

    /// <summary>
    /// The commit date of the HEAD commit when this assembly was built. This value has a DateTimeKind.Utc.
    /// </summary>
    internal static readonly DateTime GitCommitDate = new DateTime(639222008600000000, DateTimeKind.Utc);
}
