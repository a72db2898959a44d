#if MACOS
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Tracing;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Windows.Forms;
using Graphs;
using MailClient.UI.Forms;
using Microsoft.Diagnostics.NETCore.Client;
using Microsoft.Diagnostics.Symbols;
using Microsoft.Diagnostics.Tools.GCDump;
using Microsoft.Diagnostics.Tracing;
using Microsoft.Diagnostics.Tracing.Etlx;
using Microsoft.Diagnostics.Tracing.Stacks;
using Microsoft.Diagnostics.Tracing.Stacks.Formats;
using Timer = System.Threading.Timer;

internal class MonoProfiling
{
    private const int ResultSend = 100;
    private const int ResultClose = 1;

    private static List<EventPipeProvider> providers = new List<EventPipeProvider>()
    {
        new EventPipeProvider(
            name: "Microsoft-DotNETCore-SampleProfiler",
            eventLevel: EventLevel.Informational,
            keywords: 0xF00000000000,
            arguments: default
        )
    };

    public static void Profile(int seconds, string outputPath)
    {
        Process.Start(
            Environment.ProcessPath,
            ["/profile", Environment.ProcessId.ToString(), seconds.ToString(), outputPath]);
    }

    public static void Profile(int processId, int seconds, string outputPath)
    {
        var fileName = Path.Combine(outputPath, $"Profile_{DateTime.Now:yyyy-MM-dd__HH-mm-ss}");

        var diagnosticsClient = new DiagnosticsClient(processId);
        using (var session = diagnosticsClient.StartEventPipeSession(providers, requestRundown: true))
        {
            using (var fs = File.OpenWrite(fileName + ".nettrace"))
            {
                var copyTask = session.EventStream.CopyToAsync(fs);
                Thread.Sleep(TimeSpan.FromSeconds(seconds));

                session.Stop();
                copyTask.GetAwaiter().GetResult();
            }
        }

        var convertedFilePath = TraceLog.CreateFromEventPipeDataFile(fileName + ".nettrace", null, new TraceLogOptions() { ContinueOnError = true });
        using (var symbolReader = new SymbolReader(TextWriter.Null){ SymbolPath = SymbolPath.MicrosoftSymbolServerPath })
        {
            using (var eventLog = new TraceLog(convertedFilePath))
            {
                var stackSource = new MutableTraceEventStackSource(eventLog)
                {
                    OnlyManagedCodeStacks = true
                };

                var computer = new SampleProfilerThreadTimeComputer(eventLog, symbolReader)
                {
                    IncludeEventSourceEvents = false
                };

                computer.GenerateThreadTimeStacks(stackSource);

                SpeedScopeStackSourceWriter.WriteStackViewAsJson(stackSource, fileName + ".speedscope.json");
            }
        }
    }

    public static void GcDump(string outputPath)
    {
        var time = DateTime.Now.ToString(@"yyyy-MM-dd__HH-mm-ss");
        var outputFilename = Path.Combine(outputPath, $"GcDump_{time}.gcdump");

        var progressForm = new formProgress(
            MailClient.Resources.UI.Forms.MemoryDumpProgressTitle,
            MailClient.Resources.UI.Forms.MemoryDumpProgressDescription,
            (_, _1, _2, _3) =>
            {
                Process process = Process.Start(
                    Environment.ProcessPath,
                    ["/gcdump", Environment.ProcessId.ToString(), outputFilename]);

                process?.WaitForExit();
            },
            false,
            true,
            false)
        {
        };

        var owner = Application.OpenForms.OfType<formMain>().FirstOrDefault();
        progressForm.ShowDialog(owner);

        if (!File.Exists(outputFilename))
        {
            MailClient.Common.UI.MessageBox.Show(
                    owner,
                    MailClient.Resources.UI.Forms.MemoryDumpFailedDescription, 
                    MailClient.Resources.UI.Forms.MemoryDumpFailedTitle, 
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            return;
        }

        var taskDialog =
            new MailClient.Common.UI.TaskDialog.TaskDialog
            {
                WindowTitle = MailClient.Resources.UI.Forms.MemoryDumpTitle,
                MainInstruction = MailClient.Resources.UI.Forms.MemoryDumpDescription,
                Content = MailClient.Resources.UI.Forms.MemoryDumpContent,
                MainIcon = MessageBoxIcon.Information,
                Buttons = [
                    new MailClient.Common.UI.TaskDialog.TaskDialogButton(ResultSend, MailClient.Resources.UI.Forms.MemoryDumpSend),
                    new MailClient.Common.UI.TaskDialog.TaskDialogButton(ResultClose, MailClient.Resources.UI.Forms.Close)]
            };

        if (taskDialog.Show(owner) == ResultSend)
        {
            var attachments = new List<string>();
            attachments.Add(outputFilename);

            try
            {
                var systemInfoFilename = Path.Combine(outputPath, $"SystemInfo_{time}.txt");
                File.WriteAllText(systemInfoFilename, formAbout.GetSystemInfo());
                attachments.Add(systemInfoFilename);
            }
            catch
            {
            }

            formSendMail.CreateNewWithAttachments("logs@vendor.example", [..attachments.ToArray()]).Show();
        }
    }

    public static void GcDump(int processId, string outputFilename)
    {
        var dotNetHeapInfo = new DotNetHeapInfo();
        var graph = new MemoryGraph(50_000, false);

        if (!EventPipeDotNetHeapDumper.DumpFromEventPipe(CancellationToken.None, processId, graph, TextWriter.Null, 60, dotNetHeapInfo))
        {
            return;
        }

        graph.AllowReading();
        GCHeapDump.WriteMemoryGraph(graph, outputFilename, "dotnet-gcdump");
    }
}
 
#endif
