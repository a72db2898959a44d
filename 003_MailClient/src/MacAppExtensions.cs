/*
 * Adds scripting command handlers to NSApplication that pass each request on to the shared mail
 * client application object. Each handler reads its direct argument through a raw Objective-C
 * message send. The application object is looked up lazily, and every handler swallows its
 * exceptions so none leaves the handler. The go-to handler turns a numeric section argument into a
 * main-window display type, then shows that section in the first open main form or in a new one.
 */
using AppKit;
using Foundation;
using MailClient.Interop.MailClientApplication;
using MailClient.Storage.Application;
using MailClient.UI;
using MailClient.UI.Forms;
using ObjCRuntime;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using Array = System.Array;

namespace MailClient;

// Category exposes these static extension methods as instance methods of NSApplication, under the
// selectors named in each Export attribute.
[Category(typeof(NSApplication))]
#pragma warning disable IDE0051 // Remove unused private members
#pragma warning disable IDE1006
static class AppExtension
{
    private static IMailClientApplication emc;
    /// <summary>
    /// The value is cached on the first non-null read of Program.SharedInstance; while that is
    /// null, each access reads it again.
    /// </summary>
    private static IMailClientApplication Emc => emc ?? (emc = Program.SharedInstance);

    [Export("handleStartBackupScriptCommand:")]
    static void HandleStartBackup(this NSApplication app, NSScriptCommand command)
    {
        try
        {
            Emc.StartBackup();
        }
        catch
        {
        }
    }

    [Export("handleActivateScriptCommand:")]
    static void HandleActivate(this NSApplication app, NSScriptCommand command)
    {
        try
        {
            Emc.Activate();
        }
        catch
        {
        }
    }

    [Export("handleSubscribeScriptCommand:")]
    static void HandleSubscribe(this NSApplication app, NSScriptCommand command)
    {
        try
        {
            // A missing or non-string direct argument becomes an empty string rather than null.
            Emc.Subscribe((command.GetDirectArgument() as NSString)?.ToString() ?? "");
        }
        catch
        {
        }
    }

    [Export("handleMailToCommand:")]
    static void HandleMailTo(this NSApplication app, NSScriptCommand command)
    {
        try
        {
            Emc.NewMessage((command.GetDirectArgument() as NSString)?.ToString() ?? "");
        }
        catch
        {
        }
    }

    [Export("handleGoToScriptCommand:")]
    static void HandleGoTo(this NSApplication app, NSScriptCommand command)
    {
        try
        {
            // Commands that arrive before startup has finished are ignored.
            if (Program.Initialized == false) return;
            try
            {
                if (command.GetDirectArgument() is NSNumber nsNumber)
                {
                    // The number is cast straight to UISection; a value outside the mapped
                    // sections makes ToDisplayItemType throw, and the inner catch writes that to
                    // the debug output.
                    var displayItemType = ((UISection)nsNumber.Int32Value).ToDisplayItemType();

                    // Reuses the first open main form and creates one only when none is open.
                    var form = System.Windows.Forms.Application.OpenForms.First<formMain>() ?? new formMain();
                    form.Visible = true;
                    form.ActivateFolders(displayItemType, false);
                }
            }
            catch(Exception ex) 
            {
                Debug.WriteLine(ex);
            }
        }
        catch
        {
        }
    }
}

static class CommandExtensions
{
    private const string libobjc = "/usr/lib/libobjc.dylib";
    private const string objc_msgSend = "objc_msgSend";
    private const string objc_msgSendSuper = "objc_msgSendSuper";

    // https://developer.apple.com/documentation/apple-scriptobjectivec/nsscriptcommand/1526756-evaluatedarguments?language=objc
    const string selEvaluatedArguments = "evaluatedArguments";

    [DllImport(libobjc, EntryPoint = objc_msgSend)]
    public static extern IntPtr IntPtr_objc_msgSend(IntPtr receiver, IntPtr selector);

    public static NSDictionary GetEvaluatedArguments(this NSScriptCommand self)
    {
        var selector = new Selector(selEvaluatedArguments);
        // Sends the selector straight through objc_msgSend and wraps the returned handle; the as
        // cast yields null when the result is not a dictionary.
        return Runtime.GetNSObject(IntPtr_objc_msgSend(self.Handle, selector.Handle)) as NSDictionary;
    }

    public static NSObject GetDirectArgument(this NSScriptCommand self)
    {
        // Yields null when the command carries no evaluated arguments; otherwise it returns the
        // entry stored under the fixed key below, which callers still type-check.
        var evaluatedArguments = self.GetEvaluatedArguments();
        if (evaluatedArguments == null)
            return null;

        var arg = evaluatedArguments[""];
        return arg;
    }
    /// <summary>
    /// Maps each scripting section onto the main form's display type; any other value throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static MailClient.UI.Forms.formMain.DisplayItemType ToDisplayItemType(this UISection type) => type switch
    {
        UISection.Mail      => MailClient.UI.Forms.formMain.DisplayItemType.Mail,
        UISection.Calenadar => MailClient.UI.Forms.formMain.DisplayItemType.Event,
        UISection.Tasks     => MailClient.UI.Forms.formMain.DisplayItemType.Task,
        UISection.Contacts  => MailClient.UI.Forms.formMain.DisplayItemType.Contact,
        UISection.Attachment=> MailClient.UI.Forms.formMain.DisplayItemType.IndexedAttachment,
        UISection.Notes     => MailClient.UI.Forms.formMain.DisplayItemType.Note,
        UISection.Chat      => MailClient.UI.Forms.formMain.DisplayItemType.Chat,
        UISection.Widgets   => MailClient.UI.Forms.formMain.DisplayItemType.Widget,
        _                   => throw new ArgumentOutOfRangeException(nameof(type), type, null)
    };

    /// <summary>
    /// Returns the first open form of type T in collection order, or null when there is none.
    /// </summary>
    public static T First<T>(this System.Windows.Forms.FormCollection fc) where T : System.Windows.Forms.Form
    {
        foreach (System.Windows.Forms.Form f in fc)
            if (f is T t)
                return t;
        return null;
    }
}
