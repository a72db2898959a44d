/*
 * Keeps downloadable configuration files in the data-store folder in step with a published list.
 * Entries whose local copy is missing or has a different checksum are fetched at the same time
 * through one shared HttpClient. Each goes into a temporary file, is checked against its checksum,
 * replaces the local copy, and is then passed to the component that reads it. Names that would
 * resolve outside the data-store folder are skipped both when checking and when downloading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Xml;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover;
using MailClient.Mail;
using MailClient.Mail.Classification;
using MailClient.Settings;
using MailClient.Utils;

namespace MailClient.Updates;

public class ConfigFilesUpdater : IDisposable
{
    private readonly HttpClient _httpClient;
    public static readonly string ConfigFilesPath = Program.DataStore.Location;

    // An explicit static constructor keeps the path from being read before the data store is open: Mono runs the
    // initializer of a type without one as soon as it compiles a method that uses the type.
    static ConfigFilesUpdater()
    {
    }

    public ConfigFilesUpdater()
    {
        _httpClient = Program.InteractionController.CreateHttpClient(null, null, false, true, false, null);
    }

    public void Dispose()
    {
        _httpClient.Dispose();
    }

    public void UpdateConfigFiles(XmlElement configFilesElement)
    {
        // Every file child needs filename, url, checksum and a date that DateTime.Parse accepts,
        // or the whole call throws before any download starts; version may be missing and is
        // passed on as null.
        XmlNodeList fileNodes = configFilesElement.SelectNodes("file");
        List<ConfigFile> fileList = new();

        foreach (XmlNode fileNode in fileNodes)
        {
            string? fileName = fileNode["filename"]?.InnerText;
            string? checksum = fileNode["checksum"]?.InnerText;
            string? version = fileNode["version"]?.InnerText;
            string? date = fileNode["date"]?.InnerText;
            string? url = fileNode["url"]?.InnerText;

            fileList.Add(new ConfigFile(
                fileName ?? throw new ArgumentNullException(nameof(fileName)),
                url ?? throw new ArgumentNullException(nameof(url)), 
                checksum ?? throw new ArgumentNullException(nameof(checksum)),
                DateTime.Parse(date ?? throw new ArgumentNullException(nameof(date))),
                version
            ));
        }

        UpdateConfigFiles(fileList);
    }
        
    public void UpdateConfigFiles(IEnumerable<ConfigFile> configFiles)
    {
        // ToList starts every download before WhenAll, and the caller is blocked until all have
        // finished; if any fails, GetResult rethrows, while files from the downloads that
        // succeeded stay replaced.
        Task.WhenAll(configFiles.Where(file => IsFileUpdateNeeded(file))
            .Select(file => UpdateConfigFile(file)).ToList()).ConfigureAwait(false).GetAwaiter().GetResult();
    }

    private async Task UpdateConfigFile(ConfigFile file)
    {
        var destPath = GetConfigFilePath(file.Name);
        if (destPath == null)
            return;

        using Stream data =
            await _httpClient.GetStreamAsync(file.Url).ConfigureAwait(false);
        // Writing to a temporary file first means an interrupted transfer or a checksum mismatch
        // leaves the current local copy untouched.
        var tempFile = Path.GetTempFileName();
        using (var fileStream = File.OpenWrite(tempFile))
        {
            await data.CopyToAsync(fileStream, 65536).ConfigureAwait(false);
        }

        if (ConfigFile.ComputeChecksum(tempFile) != file.Checksum)
            return;

        if (File.Exists(destPath)) File.Delete(destPath);
        File.Move(tempFile, destPath);

        AfterConfigFileUpdated(file, destPath);
    }

    /// <summary>
    /// Only these three names cause an in-memory reload, and the classification file only when the
    /// classifier is a SimpleMailClassifier; any other updated file is just written to disk.
    /// </summary>
    private void AfterConfigFileUpdated(ConfigFile file, string path)
    {
        if (file.Name == "providers.xml")
        {
            DesktopAutoDiscover.ReloadProvidersXml(path);
        }
        else if (file.Name == "providers-tracking-pixel.xml")
        {
            TrackingPixelProviders.RefreshProviders(path);
        }
        else if (file.Name == "mail-classification-configuration.json")
        {
            if(Program.MailClassifier is SimpleMailClassifier simpleMailClassifier)
                simpleMailClassifier.RefreshConfiguration(path);
        }
    }
        
    private bool IsFileUpdateNeeded(ConfigFile file)
    {
        string? path = GetConfigFilePath(file.Name);
        if (path == null) return false;
        if (!File.Exists(path)) return true;
        return !string.Equals(ConfigFile.ComputeChecksum(path), file.Checksum, StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Returns the full path only if it stays inside the data-store folder: with base /data,
    /// providers.xml gives /data/providers.xml, while ../x resolves to /x and gives null. Adding a
    /// trailing separator to the prefix stops a sibling such as /database/x from matching /data. An
    /// empty ConfigFilesPath falls back to the current directory.
    /// </summary>
    private static string? GetConfigFilePath(string name)
    {
        string basePath = Path.GetFullPath(string.IsNullOrEmpty(ConfigFilesPath) ? "." : ConfigFilesPath);
        string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
        string prefix = Path.EndsInDirectorySeparator(basePath) ? basePath : basePath + Path.DirectorySeparatorChar;
        return fullPath.StartsWith(prefix, StringComparison.Ordinal) ? fullPath : null;
    }
}
