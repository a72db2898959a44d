/*
 * Reads default keyboard shortcuts by reflection from the embedded .resources of three form types,
 * overlays user values kept in Program.Settings under "Shortcut_" keys, and applies them back to
 * live forms. GetAllShortcuts merges the resource defaults with CustomShortcutList into Shortcut
 * objects for an editor. SaveShortcutData and ResetShortcutData write or delete the setting.
 * ChangeShortcutsForForm or ApplyShortcuts then set ShortcutKeys on the form's fields by
 * reflection and refresh the displayed key text. Other members test a pressed key against stored,
 * custom or menu shortcuts and click the first matching menu item.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Resources.Extensions;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Mac;
using ToolStripItemCollection = System.Windows.Forms.ToolStripItemCollection;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlToolStrip;

namespace MailClient.UI.Shortcuts
{
    public static class ShortcutManager
    {
        private const string SHORTCUT_SETTINGS_PREFIX = "Shortcut_";       

        /// <summary>
        /// Only these form types are scanned for resource-defined shortcuts; shortcuts of any other
        /// form come solely from CustomShortcutList.
        /// </summary>
        readonly static Type[] formsWithShortcut = new Type[]
        {
            typeof(Forms.formMain),
            typeof(Forms.formMail),
            typeof(Forms.formSendMail),
        };

        /// <summary>
        /// Gets or sets the converter to convert keys to human readable form.
        /// </summary>
        /// <value>The converter.</value>
        static KeysConverter converter = null;

        /// <summary>
        /// Holds one byte per virtual key, as GetKeyboardState and ToUnicode expect; it is filled
        /// only once, on the first GetSequenceString call, so later calls translate keys with the
        /// modifier state captured at that moment.
        /// </summary>
        private static readonly byte[] keyboardState = new byte[256];

        /// <summary>
        /// Flags used with <see cref="BindingFlags"/>
        /// </summary>
        const BindingFlags DEFAULT_FLG = BindingFlags.Public
                        | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Gets the sequence string.
        /// </summary>
        /// <param name="sequence">The sequence.</param>
        /// <param name="allowedSequence">if set to <c>true</c> [allowed sequence].</param>
        /// <returns>System.String.</returns>
        public static string GetSequenceString(int sequence, out bool allowedSequence)
        {
            // converter doubles as the first-call flag, so keyboardState is read only when
            // converter is created; this converter is separate from the keysConverter field used
            // for parsing.
            if (converter == null)
            {
                converter = new KeysConverter();
                _ = WinApi.Win32.GetKeyboardState(keyboardState);
            }

            // A rejected sequence returns an empty string with allowedSequence false, before any
            // conversion.
            if (!IsValidShortcut((Keys)sequence))
            {
                allowedSequence = false;
                return string.Empty;
            }

            allowedSequence = true;

            // Masking with Keys.KeyCode drops the modifier bits and leaves the virtual-key code
            // that the layout calls need.
            int key = sequence & (int)Keys.KeyCode;
            string keyString = converter.ConvertToString(sequence) ?? string.Empty;

            // MAPVK_VK_TO_CHAR gives the unshifted character of the key; for letters and digits
            // this equals the key code itself, so only keys whose character differs, such as OEM
            // punctuation keys, are re-translated through the layout below.
            uint vk = WinApi.Win32.MapVirtualKey((uint)key, MAPVK_VK_TO_CHAR);

            if (vk != key)
            {
                var buffer = new StringBuilder(4);
                char ch = (char)0;
                // ToUnicode returns -1 for a dead key and a positive count for produced
                // characters; both cases take the first buffered character, while 0 leaves ch at
                // zero so the converter text stands.
                switch (WinApi.Win32.ToUnicode((uint)key, vk, keyboardState, buffer, buffer.Capacity, 0))
                {
                    case -1:
                        if (buffer.Length > 0)
                        {
                            ch = buffer[0];
                        }
                        break;
                    case 0:
                        break;
                    default:
                        if (buffer.Length > 0)
                        {
                            ch = buffer[0];
                        }
                        break;
                }

                if (ch != 0)
                {
                    // Only the key name after the last '+' is replaced: in "Ctrl+Shift+" followed
                    // by a key name, LastIndexOf gives 10, so the first 11 characters are kept and
                    // the upper-cased layout character is appended; with no '+' the index becomes
                    // 0 and the whole string is replaced.
                    keyString = string.Concat(keyString.AsSpan(0, keyString.LastIndexOf('+') + 1), ch.ToString().ToUpper().AsSpan());
                }
            }

            // An empty result sets allowedSequence back to false even though IsValidShortcut
            // accepted the keys.
            if (string.IsNullOrEmpty(keyString))
            {
                allowedSequence = false;
            }

            return AdjustSequenceString(keyString);
        }

        /// <summary>
        /// Splits on '+', passes each part through KeysAsStringToSymbol, and joins the converted
        /// parts with separator, which is empty by default, so no '+' appears in the result.
        /// </summary>
        private static string AdjustSequenceString(string s, string separator = "")
        {
            var newString = "";
            var currentSeparator = "";
            foreach (var s1 in s.Split('+', StringSplitOptions.None))
            {
                newString += currentSeparator + s1.KeysAsStringToSymbol(false);
                currentSeparator = separator;
            }
            return newString;
        }

        /// <summary>
        /// Returns true if the shortcut is valid and allowed to be set by user as a new shortcut.
        /// </summary>
        /// <param name="shortcut"></param>
        /// <returns></returns>
        public static bool IsValidShortcut(Keys shortcut)
        {
            Keys key = shortcut & Keys.KeyCode;
            Keys modifiers = shortcut & Keys.Modifiers;

            // The checks run in order, so Delete, Insert, Backspace and F1 to F24 are accepted
            // even with no modifier or with Shift only, before the Shift-only rule rejects, for
            // example, Shift+A; a plain letter with no modifier passes every check and is
            // accepted.
            if (shortcut == Keys.None) return false;
            if (key == Keys.Delete || key == Keys.Insert || key == Keys.Back) return true;
            if (key >= Keys.F1 && key <= Keys.F24) return true;
            if (key == Keys.None) return false;
            // A modifier key pressed on its own is not a shortcut.
            if (key == Keys.Menu || key == Keys.ControlKey || key == Keys.ShiftKey) return false;
            if (key == Keys.LWin || key == Keys.RWin) return false;
            if (modifiers == Keys.Shift) return false;

            return true;
        }

        private static Dictionary<string, Dictionary<string, Keys>> Merge(
            Dictionary<string, Dictionary<string, Keys>> dict1,
            Dictionary<string, Dictionary<string, Keys>> dict2)
        {
            // The copy holds dict1's inner dictionaries themselves, so pairs from dict2 are added
            // into them; Add throws if the same control key exists for a form in both inputs.
            var result = new Dictionary<string, Dictionary<string, Keys>>(dict1);

            foreach (string key in dict2.Keys)
            {
                if (!result.ContainsKey(key))
                {
                    result.Add(key, new Dictionary<string, Keys>());
                }
                foreach (KeyValuePair<string, Keys> keyValuePair in dict2[key])
                {
                    result[key].Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the editor list: resource defaults merged with CustomShortcutList, each entry
        /// named from translations or the Shortcuts resources and given its stored value in Data.
        /// </summary>
        public static BindableList<Shortcut> GetAllShortcuts()
        {
            BindableList<Shortcut> shortcuts = new BindableList<Shortcut>();

            Dictionary<string, string> translations = new Dictionary<string, string>();
            // The private GetAllShortcuts call fills translations as a side effect, so it is
            // complete before the loop reads it.
            Dictionary<string, Dictionary<string, Keys>> allShortcuts = Merge(GetAllShortcuts(translations), CustomShortcutList.CustomShortcuts);

            foreach (string formFullName in allShortcuts.Keys)
            {
                foreach (string key in allShortcuts[formFullName].Keys)
                {
                    string translationKey = string.Format("{0}.{1}", formFullName, key);
                    // For resource-derived entries, translationKey has the form "<form full
                    // name>.<control>.ShortcutKeys"; it also serves as the settings key suffix
                    // below.
                    var ret = new Shortcut(formFullName, key, translationKey, (int)allShortcuts[formFullName][key]);

                    // Shortcuts resource names use '_' where the type name has '.', so the form
                    // name is converted before lookup; GroupName falls back to the raw form name
                    // when no localized text exists.
                    var keyFromTranslationKey = formFullName.Replace('.', '_');
                    var translated = Resources.UI.Shortcuts.ResourceManager.GetString(keyFromTranslationKey);
                    ret.GroupNameInvariant = Resources.UI.Shortcuts.ResourceManager.GetString(keyFromTranslationKey, CultureInfo.InvariantCulture) ?? string.Empty;

                    if (!string.IsNullOrEmpty(translated))
                    {
                        ret.GroupName = translated;
                    }
                    else
                    {
                        ret.GroupName = formFullName;
                    }

                    // Menu text taken from the form resources wins; otherwise the Shortcuts
                    // resource under the underscored key is tried, and the raw translation key is
                    // the last fallback.
                    if (translations.ContainsKey(translationKey))
                    {
                        ret.Name = translations[translationKey];
                    }
                    else
                    {
                        string translatedKey = Resources.UI.Shortcuts.ResourceManager.GetString(translationKey.Replace('.', '_'));
                        if (!string.IsNullOrEmpty(translatedKey))
                        {
                            ret.Name = translatedKey;
                        }
                        else
                        {
                            ret.Name = translationKey;
                        }
                    }

                    // Data holds the user's stored value, or 0 when none exists, and is separate
                    // from the default keys passed to the constructor.
                    if (Program.Settings.TryGetDynamicKeyIntValue(SHORTCUT_SETTINGS_PREFIX + translationKey, out int data))
                    {
                        ret.Data = data;
                    }
                    else
                    {
                        ret.Data = 0;
                    }

                    shortcuts.Add(ret);
                }
            }

            return shortcuts;
        }

        /// <summary>
        /// Collects default shortcuts per form, keyed by the form's full name and then by
        /// "&lt;control&gt;.ShortcutKeys", and fills translations with the menu text for the same
        /// entries.
        /// </summary>
        private static Dictionary<string, Dictionary<string, Keys>> GetAllShortcuts(Dictionary<string, string> translations)
        {
            var ret = new Dictionary<string, Dictionary<string, Keys>>();

            foreach (var form in formsWithShortcut)
            {
                Dictionary<string, Keys> shortcuts = new Dictionary<string, Keys>();
                GetControlsWithShortcut(form, shortcuts, translations);

                // A setting whose name starts with the form's full name overrides a default only
                // when the rest of its name exactly matches an existing key and its value parses
                // as an integer; all other names are ignored.
                Dictionary<string, object> allformShortcuts = Program.Settings.GetValuesWithPrefix( form.FullName );

                foreach (var item in allformShortcuts)
                {
                    //nalezede nastavenim v Shortcut Settings.
                    string key = item.Key.Substring(form.FullName.Length);
                    if (int.TryParse(item.Value.ToString(), out var result) && shortcuts.ContainsKey(key))
                    {                     
                        shortcuts[key] = (Keys) result;
                    }
                }

                // Forms without shortcuts are left out, so callers must not expect an entry for
                // every scanned form.
                if (shortcuts.Count > 0)
                {
                    ret.Add(form.FullName, shortcuts);
                } 
            }

            // The translate item is dropped when the branding lacks TranslationsSupport, so it
            // never appears in the editor.
            if (ret.ContainsKey(typeof(Forms.formSendMail).FullName) && ret[typeof(Forms.formSendMail).FullName].ContainsKey(nameof(Forms.formSendMail.menuItem_Main_Tools_Translate) + ".ShortcutKeys") && !BrandingUtils.Features.HasFlag(ApplicationFeatures.TranslationsSupport))
            {
                ret[typeof(Forms.formSendMail).FullName].Remove(nameof(Forms.formSendMail.menuItem_Main_Tools_Translate) + ".ShortcutKeys");
            }

            //Forms.formMain.menuItem_Go_Next_Message
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_Next_Message)}.ShortcutKeys");    // .key = Form.control '+' ShortcutsKeys
                                                                                                                                         //Forms.formMain.menuItem_Go_Previous_Message
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_Previous_Message)}.ShortcutKeys");
            //Forms.formMain.menuItem_Go_Next_UnreadMessage
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_Next_UnreadMessage)}.ShortcutKeys");
            //Forms.formMain.menuItem_Go_Previous_UnreadMessage
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_Previous_UnreadMessage)}.ShortcutKeys");
            //Forms.formMain.menuItem_Go_Today
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_Today)}.ShortcutKeys");
            //Forms.formMain.menuItem_Go_CustomDate
            translations.Remove($"{typeof(Forms.formMain).FullName}.{nameof(Forms.formMain.menuItem_Go_CustomDate)}.ShortcutKeys");

            //Forms.formSendMail.menuItem_Main_Insert_Image
            translations.Remove($"{typeof(Forms.formSendMail).FullName}.{nameof(Forms.formSendMail.menuItem_Main_Insert_Image)}.ShortcutKeys");
            //Forms.formSendMail.menuItem_Main_Insert_ImageAsLink
            translations.Remove($"{typeof(Forms.formSendMail).FullName}.{nameof(Forms.formSendMail.menuItem_Main_Insert_ImageAsLink)}.ShortcutKeys");
            //Forms.formSendMail.menuItem_Main_Insert_Link
            translations.Remove($"{typeof(Forms.formSendMail).FullName}.{nameof(Forms.formSendMail.menuItem_Main_Insert_Link)}.ShortcutKeys");

            // The translations removed above make GetAllShortcuts name those Go and Insert entries
            // from the Shortcuts resources instead of from the form's menu text; the shortcut
            // entries themselves stay.
            return ret;
        }

        /// <summary>
        /// Gets all controls on form that have shortcut key.
        /// </summary>
        /// <param name="form"> </param>
        /// <returns></returns>
        private static void GetControlsWithShortcut(Type form, Dictionary<string, Keys> shortcuts, Dictionary<string, string> translations)
        {
            //Shortcut - name, base e.g. "menuItem_Main_PrintMail"
            Dictionary<string, int> newShortcuts = new Dictionary<string, int>();
            //shortcuts helper - name, base e.g. "menuItem_Main_PrintMail"
            Dictionary<string, string> texts = new Dictionary<string, string>();

            // Resource scanning yields shortcut values and texts keyed by control name, for
            // example "menuItem_Main_PrintMail".
            GetShortcutsAndTexts(form, newShortcuts, texts);

            // Only instance fields whose type has a ShortcutKeys property and that have a resource
            // shortcut are reported, so resource entries without a matching field are dropped.
            foreach (FieldInfo field in form.GetFields(DEFAULT_FLG))
            {
                if (field.FieldType.GetProperty("ShortcutKeys") != null && newShortcuts.ContainsKey(field.Name))
                {
                    //ShortcutKeys has Keys asset.
                    shortcuts.Add(string.Format("{0}.{1}", field.Name, "ShortcutKeys"),  (Keys) newShortcuts[field.Name]);       // .name = control '+' ShortcutKey
                    if (texts.TryGetValue(field.Name, out string value))
                    {
                        // translations is shared across forms, and the form's full name in the key
                        // keeps entries from different forms apart.
                        translations.Add(string.Format("{0}.{1}.{2}", form.FullName, field.Name, "ShortcutKeys"), value);    // .key = Form.control '+' ShortcutsKeys
                    }
                }
            }
        }

        /// <summary>
        /// Its extracts shortcuts key and text from resources of opened form.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="shortcuts"></param>
        /// <param name="texts"></param>
        private static void GetShortcutsAndTexts(Type form, Dictionary<string, int> shortcuts, Dictionary<string, string> texts)
        {
            // Suffixes are read in array order, and later values overwrite earlier ones, so a
            // control that has both gets its ".ShortcutKeysMac" value.
            foreach (var suffix in suffixes)
            {
                GetShortcutsAndTexts(form, shortcuts, texts, suffix);
            }
        }

        /// <summary>
        /// Its extracts shortcuts key and text from resources of opened form.
        /// </summary>
        /// <param name="form"></param>
        /// <param name="shortcuts"></param>
        /// <param name="texts"></param>
        private static void GetShortcutsAndTexts(Type form, Dictionary<string, int> shortcuts, Dictionary<string, string> texts, string suffix)
        {
            var assembly = form.Assembly;

            Stream stream = null;
            try
            {
                // A form type with no embedded "<full name>.resources" stream, or with an assembly
                // that cannot be loaded, is skipped silently.
                stream = assembly.GetManifestResourceStream(form.FullName + ".resources");
            }
            catch (BadImageFormatException)
            {
                return;
            }
            catch (FileNotFoundException)
            {
                return;
            }
            catch (FileLoadException)
            {
                return;
            }

            if (stream is null)
            {
                return;
            }

            // The reader walks the raw resource stream for names and values, while manager
            // resolves tags and texts in the current UI culture.
            ResourceManager manager = new ResourceManager(form.FullName, assembly);

            var len = suffix.Length;

            using (var deserializingReader = new DeserializingResourceReader(stream))
            {
                var enumerator = deserializingReader.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    var name = (string)enumerator.Key;
                    if (name.EndsWith(suffix))
                    {
                        // Cutting off the suffix gives the control name:
                        // "menuItem_Main_PrintMail.ShortcutKeys" loses its 13 trailing characters.
                        var controlName = name.Substring(0, name.Length - len);
                        // Controls whose tag marks them hidden are skipped entirely and get
                        // neither a shortcut nor a text.
                        if (Common.UI.Tag.IsHidden(ExtractTag(manager, controlName)))
                        {
                            continue;
                        }

                        var shortcut = ExtractShortcut(enumerator.Value);
                        if (shortcut.HasValue)
                        {
                            shortcuts[controlName] = (int)shortcut.Value;
                        }

                        // Text is stored even when no key was found; GetControlsWithShortcut
                        // ignores it unless a shortcut exists.
                        var text = ExtractText(manager, controlName);
                        if (text != null)
                        {
                            texts[controlName] = text;
                        }
                    }
                }
            }
        }

        private static string ExtractTag(ResourceManager manager, string controlName)
        {
            // Reads "<control>.TagAsText"; a missing resource gives null, which is passed on to
            // Tag.IsHidden.
            return manager.GetString(controlName + ".TagAsText", Thread.CurrentThread.CurrentUICulture);
        }

        /// <summary>
        /// Returns the menu text after passing '&amp;' and '…' to MultipleCharReplace and removing
        /// "..."; a missing text gives an empty string, and any exception gives null, so no text is
        /// recorded.
        /// </summary>
        private static string ExtractText(ResourceManager manager, string controlName)
        {
            try
            {
                return MailClient.Utils.BaseTextHelpers.MultipleCharReplace(manager.GetString(controlName + ".Text", Thread.CurrentThread.CurrentUICulture) ?? string.Empty, new char[] { '&', '…' }, default)
                        .Replace("...", "");
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Changes the shortcuts for form.
        /// </summary>
        /// <param name="targetForm">The form.</param>
        public static void ChangeShortcutsForForm(Form targetForm)
        {
            var formType = targetForm.GetType();
            // Settings keys are "Shortcut_<form full name>.<control path>", so the prefix, the
            // form name and the following dot are cut off to get the path that ApplyShortcut
            // walks.
            Dictionary<string, object> storedShortcuts = Program.Settings.GetValuesWithPrefix(SHORTCUT_SETTINGS_PREFIX + formType.FullName);


            foreach (string key in storedShortcuts.Keys)
            {
                // int.Parse throws on a stored value that is not an integer.
                Keys newShortcut = (Keys)int.Parse(storedShortcuts[key].ToString() ?? string.Empty);
                ApplyShortcut(targetForm, key.Substring(SHORTCUT_SETTINGS_PREFIX.Length + (formType.FullName?.Length ?? 0) + 1), newShortcut);
            }

            // Display strings are refreshed only after all shortcuts are set, so the menu text
            // reflects the new keys.
            ChangeSequenceStringRecursive(targetForm);
        }

        /// <summary>
        /// Changes the shortcut key of a control that is accessible from the provided form.
        /// </summary>
        /// <param name="targetForm">
        /// The form where the control is available. It is either the form itself or a control that is
        /// declared on that form.
        /// </param>
        /// <param name="ctrlFullPath">
        /// The path to the control <b>from the form</b>. Delimiter for walking down the control tree
        /// is a '.' (dot).
        /// <example>
        /// <code>
        /// //call for applying 'Ctrl+O' for the Export option from menu on the main form:
        /// ApplyShortcut(this, "menuItem_Main.Export", Keys.Control | Keys.O);
        ///
        /// //call for applying 'Shift+Alt+I' for the Export option from
        /// //second level menu on the main form:
        /// ApplyShortcut(this, "menuItem_Main.menuItem_Main_Import.Export",
        ///         Keys.Shift | Keys.Alt | Keys.I);
        /// </code>
        /// </example>
        /// </param>
        /// <param name="newShortcut"></param>
        private static void ApplyShortcut(Form targetForm, string ctrlFullPath, Keys newShortcut)
        {
            // Every token but the last names a field reached from the previous object, and the
            // last token names the property to set; "menuItem_Main_PrintMail.ShortcutKeys" reads
            // that field and then sets its ShortcutKeys.
            var tokens = ctrlFullPath.Split('.');
            var targetObj = (object)targetForm;
            var shortcutKeysProp = (PropertyInfo)null;
            var shortcutKeysTextProp = (PropertyInfo)null;

            for (int i = 0; i < tokens.Length - 1; ++i)
            {
                var field = targetObj.GetType().GetField(tokens[i], BindingFlags.Instance
                                                        | BindingFlags.NonPublic | BindingFlags.Public);

                // A missing field stops the walk, and because the properties are looked up only at
                // the last field, nothing is set; a single-token path never sets anything either.
                if (field == null) break;

                targetObj = field.GetValue(targetObj);

                //if found menu item, get its props for later use
                if (i == tokens.Length - 2)
                {
                    // Properties come from the field's declared type, not from the runtime type of
                    // its value.
                    shortcutKeysProp = field.FieldType.GetProperty(tokens[i + 1]);
                    shortcutKeysTextProp = field.FieldType.GetProperty("ShortcutKeyDisplayString");
                }
            }

            if (targetObj != null && shortcutKeysProp != null)
            {
                //set shortcut
                shortcutKeysProp.SetValue(targetObj, newShortcut == (Keys)(-1) ? Keys.None : newShortcut, null);

                //if reset, clear shortcut description too
                if (newShortcut == (Keys)(-1) && shortcutKeysTextProp != null)
                {
                    shortcutKeysTextProp.SetValue(targetObj, string.Empty);
                }
            }
        }

        /// <summary>
        /// Refreshes the shortcut text of each ToolStripMenuItem found in menu strips, context
        /// menus and ControlToolStripButton drop-downs; any other control is searched through its
        /// child Controls.
        /// </summary>
        private static void ChangeSequenceStringRecursive(Control ctrl)
        {
            // MenuStrip and ContextMenuStrip are tested before the generic branch because their
            // menu items are not in Controls.
            if (ctrl is MenuStrip menu)
            {
                foreach (var item in menu.Items)
                {
                    if (item is ToolStripMenuItem menuItem)
                    {
                        ChangeSequenceStringRecursive(menuItem);
                    }
                }
            }
            else if (ctrl is ContextMenuStrip contextMenu)
            {
                foreach (var item in contextMenu.Items)
                {
                    if (item is ToolStripMenuItem menuItem)
                    {
                        ChangeSequenceStringRecursive(menuItem);
                    }
                }
            }
            else if (ctrl is ControlToolStripButton toolStripButton)
            {
                if (toolStripButton.HasDropDownItems)
                {
                    ChangeSequenceStringRecursive(toolStripButton.DropDown);
                }
            }
            else
            {
                foreach (Control next in ctrl.Controls)
                {
                    ChangeSequenceStringRecursive(next);
                }
            }
        }

        /// <summary>
        /// Updates all shortcut key description for MenuItems. This method is recursive.
        /// </summary>
        /// <param name="menu">The menu item.</param>
        private static void ChangeSequenceStringRecursive(ToolStripMenuItem menu)
        {
            if (menu.HasDropDownItems)
            {
                foreach (var subMenu in menu.DropDownItems)
                {
                    if (subMenu is ToolStripMenuItem menuItem)
                    {
                        ChangeSequenceStringRecursive(menuItem);
                    }
                }
            }

            // Submenus were handled first; an item whose ShortcutKeys is None keeps its display
            // string.
            if (menu.ShortcutKeys != Keys.None)
            {
                // change shortcut description
                string display = GetSequenceString((int)menu.ShortcutKeys, out bool allowed);
                // A sequence that GetSequenceString rejects leaves the existing display string
                // untouched.
                if (allowed)
                {
                    menu.ShortcutKeyDisplayString = display;
                }
            }
        }

        /// <summary>
        /// Check if provided shortcut key is the changed shortcut.
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="shortcutIdentifier"></param>
        /// <param name="userPressedKey"></param>
        /// <returns></returns>
        public static bool IsUnchangedShortcut(Type parentForm, string shortcutIdentifier, Keys userPressedKey)
        {
            // True only when no user setting exists for this form and identifier.
            if (TryGetShortcutFromSettings(parentForm, shortcutIdentifier, out _))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Check if provided shortcut key is the same as the custom one it is comparing to.  This is needed when checking key presses from the main form due to the fact ShortcutKeys are usually returned as none.
        /// </summary>
        /// <param name="parentForm"></param>
        /// <param name="shortcutIdentifier"></param>
        /// <param name="userPressedKey"></param>
        /// <returns></returns>
        public static bool IsValidShortcut(Type parentForm, string shortcutIdentifier, Keys userPressedKey)
        {
            // A stored setting takes precedence; once one exists, the custom default is not
            // consulted even if the pressed key matches it.
            if (TryGetShortcutFromSettings(parentForm, shortcutIdentifier, out Keys storedShortcut))
            {
                return userPressedKey == storedShortcut;
            }
            else
            {
                // With no stored setting, the key must equal the CustomShortcutList entry for the
                // form and identifier; a missing form or identifier gives false.
                return CustomShortcutList.CustomShortcuts.TryGetValue(parentForm.FullName, out var luc)
                    && luc.TryGetValue(shortcutIdentifier, out Keys customShortcut)
                    && customShortcut == userPressedKey;
            }
        }

        public static bool IsValidMenuShortcut(Type parentForm, ToolStripMenuItem menuItem, Keys userPressedKey)
        {
            // Otherwise falls back to the stored or custom shortcut registered under the item's
            // Name.
            return menuItem.ShortcutKeys == userPressedKey || IsValidShortcut(parentForm, menuItem.Name.EnsureNotNull(), userPressedKey);
        }

        public static Keys GetCustomShortcut(Type parentForm, string shortcutIdentifier)
        {
            // Lookup order is the stored setting, then CustomShortcutList, then Keys.None.
            if (TryGetShortcutFromSettings(parentForm, shortcutIdentifier, out Keys ret)) return ret;

            if (CustomShortcutList.CustomShortcuts.TryGetValue(parentForm.FullName, out var luc)
                && luc.TryGetValue(shortcutIdentifier, out Keys k))
            {
                return k;
            }

            return Keys.None;
        }

        public static void ApplyShortcuts(Form targetForm, IEnumerable<Shortcut> shortcuts)
        {
            var frmName = targetForm.GetType().FullName;
            foreach (var v in shortcuts)
            {
                // Only shortcuts whose settings key starts with the form's full name are applied,
                // and v.Key is the control path handed to ApplyShortcut.
                if (v.SettingsKey.StartsWith(frmName))
                {
                    ApplyShortcut(targetForm, v.Key, (Keys)v.Data);
                }
            }
        }

        public static void SaveShortcutData(Shortcut shortcut)
        {
            // Stores Data under "Shortcut_" plus SettingsKey, the same prefix that
            // ChangeShortcutsForForm, GetAllShortcuts and TryGetShortcutFromSettings read.
            Program.Settings.SetDynamicKeyIntValue(SHORTCUT_SETTINGS_PREFIX + shortcut.SettingsKey, shortcut.Data);
        }

        public static void ResetShortcutData(Shortcut shortcut)
        {
            // After the value is deleted, reads fall back to the defaults, and GetAllShortcuts
            // reports Data 0.
            Program.Settings.DeleteValue(SHORTCUT_SETTINGS_PREFIX + shortcut.SettingsKey);
        }

        /// <summary>
        /// Each overload searches depth-first, clicks only the first matching item and returns
        /// false when none matches.
        /// </summary>
        public static bool FindAndClickOnMenuItemWithShortcut(ToolStrip menu, Keys shortcutToTest)
        {
            if (getMenuItemWithShortcut(menu.Items, shortcutToTest) is ToolStripMenuItem m) {
                m.PerformClick();
                return true;
            }
            return false;
            
        }

        public static bool FindAndClickOnMenuItemWithShortcut(ToolStripMenuItem menu, Keys shortcutToTest)
        {
            if (getMenuItemWithShortcut(menu, shortcutToTest) is ToolStripMenuItem m)
            {
                m.PerformClick();
                return true;
            }
            return false;

        }

        public static bool FindAndClickOnMenuItemWithShortcut(ToolStripItemCollection items, Keys shortcutToTest)
        {
            if (getMenuItemWithShortcut(items, shortcutToTest) is ToolStripMenuItem m)
            {
                m.PerformClick();
                return true;
            }
            return false;
        }

        static ToolStripMenuItem getMenuItemWithShortcut(ToolStripDropDownItem parent, Keys shortcutToTest) {
            return getMenuItemWithShortcut(parent.DropDownItems, shortcutToTest);
        }

        /// <summary>
        /// Keys.None never matches. Each item's own shortcut is compared, after Compat on both
        /// sides, before its submenu is searched. Disabled or unavailable items are skipped
        /// together with their submenus.
        /// </summary>
        static ToolStripMenuItem getMenuItemWithShortcut(ToolStripItemCollection items, Keys shortcutToTest) {
            if (shortcutToTest == Keys.None) {
                return null;
            }
            foreach (var item in items) {
                if (item is ToolStripMenuItem tsmi && tsmi.Enabled && tsmi.Available) {
                    if (tsmi.ShortcutKeys.Compat() == shortcutToTest.Compat()) {
                        return tsmi;
                    }
                    if (tsmi.HasDropDownItems) {
                        var subMenu = getMenuItemWithShortcut(tsmi, shortcutToTest);
                        if (subMenu != null) {
                            return subMenu;
                        }
                    }
                }
            }
            return null;
        }

        public static int GetShortcutOrder(string formFullName)
        {
            if (CustomShortcutList.GroupOrder.ContainsKey(formFullName))
            {
                return CustomShortcutList.GroupOrder[formFullName];
            }
            // A group missing from GroupOrder gets one more than the number of listed groups; with
            // three listed groups that is 4.
            return CustomShortcutList.GroupOrder.Count + 1;
        }

        /// <summary>
        /// A static event, so its handlers stay referenced by the class until they are removed.
        /// </summary>
        public static event EventHandler<ShortcutsChangedEventArgs> ShortcutsChanged;

        public static void OnShortcutsChanged(IEnumerable<Shortcut> shortcutsChanged)
        {
            // Raised with a null sender because there is no instance.
            ShortcutsChanged?.Invoke(null, new ShortcutsChangedEventArgs(shortcutsChanged));
        }

        private static Keys? ExtractShortcut(object value)
        {
            // Resource values may be deserialized Keys or strings; strings are parsed with
            // keysConverter, and any other type yields null.
            if (value is Keys)
            {
                return (Keys)value;
            }
            else
            {
                if (value is string asString)
                {
                    return (Keys?)keysConverter.ConvertFromString(asString);
                }
            }

            return null;
        }

        private static bool TryGetShortcutFromSettings(Type parentForm, string shortcutIdentifier, out Keys shortcut)
        {
            // The key "Shortcut_<form full name>.<identifier>" matches what SaveShortcutData
            // writes when SettingsKey is "<form full name>.<identifier>".
            if (Program.Settings.TryGetDynamicKeyIntValue(SHORTCUT_SETTINGS_PREFIX + parentForm.FullName + "." + shortcutIdentifier, out int data))
            {
                shortcut = (Keys)data;
                return true;
            }

            shortcut = Keys.None;
            return false;
        }

        /// <summary>
        /// Shared converter used to parse shortcut strings read from resources.
        /// </summary>
        internal static KeysConverter keysConverter = new KeysConverter();

        public const string GroupGeneral = "General";
        public const string GroupMessageDetail = "MessageDetail";
        public const string GroupMessageCompose = "MessageCompose";

        /// <summary>
        /// Shortcut and the text of menu shortcuts are resources in format
        ///     name of control + suffix.
        /// </summary>
        static readonly string[] suffixes = new string[]
        {
            ".ShortcutKeys",
            ".ShortcutKeysMac",
        };

        /// <summary>
        /// MapVirtualKey mode that maps a virtual-key code to its unshifted character value.
        /// </summary>
        private const uint MAPVK_VK_TO_CHAR = 0x02;
        private const uint MAPVK_VK_TO_VSC = 0x00;
    }

    public class ShortcutsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Keeps the reference it is given, so a lazily evaluated sequence is enumerated again each
        /// time it is read.
        /// </summary>
        private IEnumerable<Shortcut> shortcutsChanged;

        public IEnumerable<Shortcut> ShortcutsChanged
        {
            get { return shortcutsChanged; }
        }

        public ShortcutsChangedEventArgs(IEnumerable<Shortcut> shortcutsChanged)
        {
            this.shortcutsChanged = shortcutsChanged;
        }
    }

}
