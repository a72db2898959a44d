/*
 * Serves bitmap images as static read-only properties of Resources_MultiResImages. The properties
 * come in groups that share a base name, and each group has the numeric suffixes 16, 20, 24, 32,
 * 48, 64 and 128. Every property is expression-bodied: each read passes the property's own name,
 * made by nameof, to GetResourceBmp and returns the Bitmap that call gives back. These members
 * hold no state of their own and need no call order. Because the lookup key is taken from the
 * property name, the key and the member can't drift apart within this class body.
 */
namespace MailClient
{
    internal partial class Resources_MultiResImages
    {
        /// <summary>
        /// Every property below follows this pattern. The compiler turns
        /// nameof(AuthorizationRequests_128) into the literal "AuthorizationRequests_128", so
        /// reading this property calls GetResourceBmp("AuthorizationRequests_128"). The =&gt; body
        /// has no backing field, so the call runs again on every read, not once per class. The type
        /// is written as System.Drawing.Bitmap in full, so no using directive is needed. Renaming a
        /// property also renames the key it sends, so the image must then exist under the new name
        /// too.
        /// </summary>
        internal static System.Drawing.Bitmap AuthorizationRequests_128 => GetResourceBmp(nameof(AuthorizationRequests_128));
        internal static System.Drawing.Bitmap AuthorizationRequests_16 => GetResourceBmp(nameof(AuthorizationRequests_16));
        internal static System.Drawing.Bitmap AuthorizationRequests_20 => GetResourceBmp(nameof(AuthorizationRequests_20));
        internal static System.Drawing.Bitmap AuthorizationRequests_24 => GetResourceBmp(nameof(AuthorizationRequests_24));
        internal static System.Drawing.Bitmap AuthorizationRequests_32 => GetResourceBmp(nameof(AuthorizationRequests_32));
        internal static System.Drawing.Bitmap AuthorizationRequests_48 => GetResourceBmp(nameof(AuthorizationRequests_48));
        internal static System.Drawing.Bitmap AuthorizationRequests_64 => GetResourceBmp(nameof(AuthorizationRequests_64));
        /// <summary>
        /// This is the New_Contact group, whose 64 suffix is declared further down, after the local
        /// group. Member order in a class changes nothing here, because each property builds its
        /// key from its own name and not from its position.
        /// </summary>
        internal static System.Drawing.Bitmap New_Contact_128 => GetResourceBmp(nameof(New_Contact_128));
        internal static System.Drawing.Bitmap New_Contact_16 => GetResourceBmp(nameof(New_Contact_16));
        internal static System.Drawing.Bitmap New_Contact_20 => GetResourceBmp(nameof(New_Contact_20));
        internal static System.Drawing.Bitmap New_Contact_24 => GetResourceBmp(nameof(New_Contact_24));
        internal static System.Drawing.Bitmap New_Contact_32 => GetResourceBmp(nameof(New_Contact_32));
        internal static System.Drawing.Bitmap New_Contact_48 => GetResourceBmp(nameof(New_Contact_48));
        /// <summary>
        /// The local group is all lower case and lists 32 after 64. nameof keeps the name exactly
        /// as written, so local_32 sends "local_32" with a lower-case l. The key's case always
        /// follows the declaration.
        /// </summary>
        internal static System.Drawing.Bitmap local_128 => GetResourceBmp(nameof(local_128));
        internal static System.Drawing.Bitmap local_16 => GetResourceBmp(nameof(local_16));
        internal static System.Drawing.Bitmap local_20 => GetResourceBmp(nameof(local_20));
        internal static System.Drawing.Bitmap local_24 => GetResourceBmp(nameof(local_24));
        internal static System.Drawing.Bitmap local_48 => GetResourceBmp(nameof(local_48));
        internal static System.Drawing.Bitmap local_64 => GetResourceBmp(nameof(local_64));
        internal static System.Drawing.Bitmap local_32 => GetResourceBmp(nameof(local_32));
        /// <summary>
        /// This completes the New_Contact set. Like every group in this class body, New_Contact now
        /// has seven members, one per suffix: 16, 20, 24, 32, 48, 64 and 128.
        /// </summary>
        internal static System.Drawing.Bitmap New_Contact_64 => GetResourceBmp(nameof(New_Contact_64));
        /// <summary>
        /// FileTransfer lists its suffixes in ascending order after 128. Reading FileTransfer_24,
        /// for example, calls GetResourceBmp("FileTransfer_24") and returns that result as is.
        /// </summary>
        internal static System.Drawing.Bitmap FileTransfer_128 => GetResourceBmp(nameof(FileTransfer_128));
        internal static System.Drawing.Bitmap FileTransfer_16 => GetResourceBmp(nameof(FileTransfer_16));
        internal static System.Drawing.Bitmap FileTransfer_20 => GetResourceBmp(nameof(FileTransfer_20));
        internal static System.Drawing.Bitmap FileTransfer_24 => GetResourceBmp(nameof(FileTransfer_24));
        internal static System.Drawing.Bitmap FileTransfer_32 => GetResourceBmp(nameof(FileTransfer_32));
        internal static System.Drawing.Bitmap FileTransfer_48 => GetResourceBmp(nameof(FileTransfer_48));
        internal static System.Drawing.Bitmap FileTransfer_64 => GetResourceBmp(nameof(FileTransfer_64));
        /// <summary>
        /// In Forward_small the word small is part of the base name, not a size. Only the trailing
        /// number changes within the group, so Forward_small_16 sends "Forward_small_16" and
        /// Forward_small_128 sends "Forward_small_128".
        /// </summary>
        internal static System.Drawing.Bitmap Forward_small_128 => GetResourceBmp(nameof(Forward_small_128));
        internal static System.Drawing.Bitmap Forward_small_16 => GetResourceBmp(nameof(Forward_small_16));
        internal static System.Drawing.Bitmap Forward_small_20 => GetResourceBmp(nameof(Forward_small_20));
        internal static System.Drawing.Bitmap Forward_small_24 => GetResourceBmp(nameof(Forward_small_24));
        internal static System.Drawing.Bitmap Forward_small_32 => GetResourceBmp(nameof(Forward_small_32));
        internal static System.Drawing.Bitmap Forward_small_48 => GetResourceBmp(nameof(Forward_small_48));
        internal static System.Drawing.Bitmap Forward_small_64 => GetResourceBmp(nameof(Forward_small_64));
        /// <summary>
        /// Reply_small uses the same two-part base name as Forward_small. The seven keys differ
        /// only in the number after the last underscore.
        /// </summary>
        internal static System.Drawing.Bitmap Reply_small_128 => GetResourceBmp(nameof(Reply_small_128));
        internal static System.Drawing.Bitmap Reply_small_16 => GetResourceBmp(nameof(Reply_small_16));
        internal static System.Drawing.Bitmap Reply_small_20 => GetResourceBmp(nameof(Reply_small_20));
        internal static System.Drawing.Bitmap Reply_small_24 => GetResourceBmp(nameof(Reply_small_24));
        internal static System.Drawing.Bitmap Reply_small_32 => GetResourceBmp(nameof(Reply_small_32));
        internal static System.Drawing.Bitmap Reply_small_48 => GetResourceBmp(nameof(Reply_small_48));
        internal static System.Drawing.Bitmap Reply_small_64 => GetResourceBmp(nameof(Reply_small_64));
        /// <summary>
        /// Arrows_Both_Small uses a capital S, unlike Forward_small and Reply_small. Since nameof
        /// copies the identifier exactly, the key is "Arrows_Both_Small_16" with that capital.
        /// Changing the case of a name here changes the string GetResourceBmp receives.
        /// </summary>
        internal static System.Drawing.Bitmap Arrows_Both_Small_128 => GetResourceBmp(nameof(Arrows_Both_Small_128));
        internal static System.Drawing.Bitmap Arrows_Both_Small_16 => GetResourceBmp(nameof(Arrows_Both_Small_16));
        internal static System.Drawing.Bitmap Arrows_Both_Small_20 => GetResourceBmp(nameof(Arrows_Both_Small_20));
        internal static System.Drawing.Bitmap Arrows_Both_Small_24 => GetResourceBmp(nameof(Arrows_Both_Small_24));
        internal static System.Drawing.Bitmap Arrows_Both_Small_32 => GetResourceBmp(nameof(Arrows_Both_Small_32));
        internal static System.Drawing.Bitmap Arrows_Both_Small_48 => GetResourceBmp(nameof(Arrows_Both_Small_48));
        internal static System.Drawing.Bitmap Arrows_Both_Small_64 => GetResourceBmp(nameof(Arrows_Both_Small_64));
        /// <summary>
        /// Datafiles is written with a lower-case f, and that case goes into each key. Reading
        /// Datafiles_48 sends "Datafiles_48".
        /// </summary>
        internal static System.Drawing.Bitmap Datafiles_128 => GetResourceBmp(nameof(Datafiles_128));
        internal static System.Drawing.Bitmap Datafiles_16 => GetResourceBmp(nameof(Datafiles_16));
        internal static System.Drawing.Bitmap Datafiles_20 => GetResourceBmp(nameof(Datafiles_20));
        internal static System.Drawing.Bitmap Datafiles_24 => GetResourceBmp(nameof(Datafiles_24));
        internal static System.Drawing.Bitmap Datafiles_32 => GetResourceBmp(nameof(Datafiles_32));
        internal static System.Drawing.Bitmap Datafiles_48 => GetResourceBmp(nameof(Datafiles_48));
        internal static System.Drawing.Bitmap Datafiles_64 => GetResourceBmp(nameof(Datafiles_64));
        /// <summary>
        /// Mount and the Unmount group that follows are separate sets with distinct keys. Mount_16
        /// and Unmount_16 send different strings even though their suffixes match.
        /// </summary>
        internal static System.Drawing.Bitmap Mount_128 => GetResourceBmp(nameof(Mount_128));
        internal static System.Drawing.Bitmap Mount_16 => GetResourceBmp(nameof(Mount_16));
        internal static System.Drawing.Bitmap Mount_20 => GetResourceBmp(nameof(Mount_20));
        internal static System.Drawing.Bitmap Mount_24 => GetResourceBmp(nameof(Mount_24));
        internal static System.Drawing.Bitmap Mount_32 => GetResourceBmp(nameof(Mount_32));
        internal static System.Drawing.Bitmap Mount_48 => GetResourceBmp(nameof(Mount_48));
        internal static System.Drawing.Bitmap Mount_64 => GetResourceBmp(nameof(Mount_64));
        /// <summary>
        /// Unmount has all seven suffixes in ascending order after 128, the same layout as Mount.
        /// </summary>
        internal static System.Drawing.Bitmap Unmount_128 => GetResourceBmp(nameof(Unmount_128));
        internal static System.Drawing.Bitmap Unmount_16 => GetResourceBmp(nameof(Unmount_16));
        internal static System.Drawing.Bitmap Unmount_20 => GetResourceBmp(nameof(Unmount_20));
        internal static System.Drawing.Bitmap Unmount_24 => GetResourceBmp(nameof(Unmount_24));
        internal static System.Drawing.Bitmap Unmount_32 => GetResourceBmp(nameof(Unmount_32));
        internal static System.Drawing.Bitmap Unmount_48 => GetResourceBmp(nameof(Unmount_48));
        internal static System.Drawing.Bitmap Unmount_64 => GetResourceBmp(nameof(Unmount_64));
        /// <summary>
        /// Unarchive follows the same seven-suffix layout. Reading Unarchive_64 sends
        /// "Unarchive_64".
        /// </summary>
        internal static System.Drawing.Bitmap Unarchive_128 => GetResourceBmp(nameof(Unarchive_128));
        internal static System.Drawing.Bitmap Unarchive_16 => GetResourceBmp(nameof(Unarchive_16));
        internal static System.Drawing.Bitmap Unarchive_20 => GetResourceBmp(nameof(Unarchive_20));
        internal static System.Drawing.Bitmap Unarchive_24 => GetResourceBmp(nameof(Unarchive_24));
        internal static System.Drawing.Bitmap Unarchive_32 => GetResourceBmp(nameof(Unarchive_32));
        internal static System.Drawing.Bitmap Unarchive_48 => GetResourceBmp(nameof(Unarchive_48));
        internal static System.Drawing.Bitmap Unarchive_64 => GetResourceBmp(nameof(Unarchive_64));
        /// <summary>
        /// Tag_outline_small is the first of three groups that start with Tag. Keys are whole
        /// names, not prefixes, so Tag_outline_small_16, Tag_small_16 and Tag_16 are three separate
        /// lookups.
        /// </summary>
        internal static System.Drawing.Bitmap Tag_outline_small_128 => GetResourceBmp(nameof(Tag_outline_small_128));
        internal static System.Drawing.Bitmap Tag_outline_small_16 => GetResourceBmp(nameof(Tag_outline_small_16));
        internal static System.Drawing.Bitmap Tag_outline_small_20 => GetResourceBmp(nameof(Tag_outline_small_20));
        internal static System.Drawing.Bitmap Tag_outline_small_24 => GetResourceBmp(nameof(Tag_outline_small_24));
        internal static System.Drawing.Bitmap Tag_outline_small_32 => GetResourceBmp(nameof(Tag_outline_small_32));
        internal static System.Drawing.Bitmap Tag_outline_small_48 => GetResourceBmp(nameof(Tag_outline_small_48));
        internal static System.Drawing.Bitmap Tag_outline_small_64 => GetResourceBmp(nameof(Tag_outline_small_64));
        /// <summary>
        /// Tag_small sits between the outline variant and plain Tag. Its keys carry _small before
        /// the suffix, for example "Tag_small_32".
        /// </summary>
        internal static System.Drawing.Bitmap Tag_small_128 => GetResourceBmp(nameof(Tag_small_128));
        internal static System.Drawing.Bitmap Tag_small_16 => GetResourceBmp(nameof(Tag_small_16));
        internal static System.Drawing.Bitmap Tag_small_20 => GetResourceBmp(nameof(Tag_small_20));
        internal static System.Drawing.Bitmap Tag_small_24 => GetResourceBmp(nameof(Tag_small_24));
        internal static System.Drawing.Bitmap Tag_small_32 => GetResourceBmp(nameof(Tag_small_32));
        internal static System.Drawing.Bitmap Tag_small_48 => GetResourceBmp(nameof(Tag_small_48));
        internal static System.Drawing.Bitmap Tag_small_64 => GetResourceBmp(nameof(Tag_small_64));
        /// <summary>
        /// Plain Tag has the shortest base name of the three. Tag_20 sends exactly "Tag_20", which
        /// no other property in this class body produces.
        /// </summary>
        internal static System.Drawing.Bitmap Tag_128 => GetResourceBmp(nameof(Tag_128));
        internal static System.Drawing.Bitmap Tag_16 => GetResourceBmp(nameof(Tag_16));
        internal static System.Drawing.Bitmap Tag_20 => GetResourceBmp(nameof(Tag_20));
        internal static System.Drawing.Bitmap Tag_24 => GetResourceBmp(nameof(Tag_24));
        internal static System.Drawing.Bitmap Tag_32 => GetResourceBmp(nameof(Tag_32));
        internal static System.Drawing.Bitmap Tag_48 => GetResourceBmp(nameof(Tag_48));
        internal static System.Drawing.Bitmap Tag_64 => GetResourceBmp(nameof(Tag_64));
        /// <summary>
        /// terms_of_use is all lower case with underscores inside the base name. As with
        /// Forward_small, only the final number is the suffix: terms_of_use_48 sends
        /// "terms_of_use_48".
        /// </summary>
        internal static System.Drawing.Bitmap terms_of_use_128 => GetResourceBmp(nameof(terms_of_use_128));
        internal static System.Drawing.Bitmap terms_of_use_16 => GetResourceBmp(nameof(terms_of_use_16));
        internal static System.Drawing.Bitmap terms_of_use_20 => GetResourceBmp(nameof(terms_of_use_20));
        internal static System.Drawing.Bitmap terms_of_use_24 => GetResourceBmp(nameof(terms_of_use_24));
        internal static System.Drawing.Bitmap terms_of_use_32 => GetResourceBmp(nameof(terms_of_use_32));
        internal static System.Drawing.Bitmap terms_of_use_48 => GetResourceBmp(nameof(terms_of_use_48));
        internal static System.Drawing.Bitmap terms_of_use_64 => GetResourceBmp(nameof(terms_of_use_64));
        /// <summary>
        /// about is lower case like local and terms_of_use. Each read of about_128 calls
        /// GetResourceBmp("about_128") again rather than reusing an earlier result.
        /// </summary>
        internal static System.Drawing.Bitmap about_128 => GetResourceBmp(nameof(about_128));
        internal static System.Drawing.Bitmap about_16 => GetResourceBmp(nameof(about_16));
        internal static System.Drawing.Bitmap about_20 => GetResourceBmp(nameof(about_20));
        internal static System.Drawing.Bitmap about_24 => GetResourceBmp(nameof(about_24));
        internal static System.Drawing.Bitmap about_32 => GetResourceBmp(nameof(about_32));
        internal static System.Drawing.Bitmap about_48 => GetResourceBmp(nameof(about_48));
        internal static System.Drawing.Bitmap about_64 => GetResourceBmp(nameof(about_64));
        /// <summary>
        /// QuickLook uses an inner capital L, and that case is part of each key, for example
        /// "QuickLook_32".
        /// </summary>
        internal static System.Drawing.Bitmap QuickLook_128 => GetResourceBmp(nameof(QuickLook_128));
        internal static System.Drawing.Bitmap QuickLook_16 => GetResourceBmp(nameof(QuickLook_16));
        internal static System.Drawing.Bitmap QuickLook_20 => GetResourceBmp(nameof(QuickLook_20));
        internal static System.Drawing.Bitmap QuickLook_24 => GetResourceBmp(nameof(QuickLook_24));
        internal static System.Drawing.Bitmap QuickLook_32 => GetResourceBmp(nameof(QuickLook_32));
        internal static System.Drawing.Bitmap QuickLook_48 => GetResourceBmp(nameof(QuickLook_48));
        internal static System.Drawing.Bitmap QuickLook_64 => GetResourceBmp(nameof(QuickLook_64));
        /// <summary>
        /// Variable follows the standard seven-suffix layout, with keys from "Variable_128" down to
        /// "Variable_64" in declaration order.
        /// </summary>
        internal static System.Drawing.Bitmap Variable_128 => GetResourceBmp(nameof(Variable_128));
        internal static System.Drawing.Bitmap Variable_16 => GetResourceBmp(nameof(Variable_16));
        internal static System.Drawing.Bitmap Variable_20 => GetResourceBmp(nameof(Variable_20));
        internal static System.Drawing.Bitmap Variable_24 => GetResourceBmp(nameof(Variable_24));
        internal static System.Drawing.Bitmap Variable_32 => GetResourceBmp(nameof(Variable_32));
        internal static System.Drawing.Bitmap Variable_48 => GetResourceBmp(nameof(Variable_48));
        internal static System.Drawing.Bitmap Variable_64 => GetResourceBmp(nameof(Variable_64));
        /// <summary>
        /// Placeholder is an ordinary image group like the others. Its properties go through
        /// GetResourceBmp in the same way, for example "Placeholder_16".
        /// </summary>
        internal static System.Drawing.Bitmap Placeholder_128 => GetResourceBmp(nameof(Placeholder_128));
        internal static System.Drawing.Bitmap Placeholder_16 => GetResourceBmp(nameof(Placeholder_16));
        internal static System.Drawing.Bitmap Placeholder_20 => GetResourceBmp(nameof(Placeholder_20));
        internal static System.Drawing.Bitmap Placeholder_24 => GetResourceBmp(nameof(Placeholder_24));
        internal static System.Drawing.Bitmap Placeholder_32 => GetResourceBmp(nameof(Placeholder_32));
        internal static System.Drawing.Bitmap Placeholder_48 => GetResourceBmp(nameof(Placeholder_48));
        internal static System.Drawing.Bitmap Placeholder_64 => GetResourceBmp(nameof(Placeholder_64));
        /// <summary>
        /// StopOutlined is one word with an inner capital and no underscore, so its keys look like
        /// "StopOutlined_24".
        /// </summary>
        internal static System.Drawing.Bitmap StopOutlined_128 => GetResourceBmp(nameof(StopOutlined_128));
        internal static System.Drawing.Bitmap StopOutlined_16 => GetResourceBmp(nameof(StopOutlined_16));
        internal static System.Drawing.Bitmap StopOutlined_20 => GetResourceBmp(nameof(StopOutlined_20));
        internal static System.Drawing.Bitmap StopOutlined_24 => GetResourceBmp(nameof(StopOutlined_24));
        internal static System.Drawing.Bitmap StopOutlined_32 => GetResourceBmp(nameof(StopOutlined_32));
        internal static System.Drawing.Bitmap StopOutlined_48 => GetResourceBmp(nameof(StopOutlined_48));
        internal static System.Drawing.Bitmap StopOutlined_64 => GetResourceBmp(nameof(StopOutlined_64));
        /// <summary>
        /// Merge_Cells lists 32 after 64, as do the groups below it. The set of suffixes is still
        /// the full seven, and the order does not affect any key.
        /// </summary>
        internal static System.Drawing.Bitmap Merge_Cells_128 => GetResourceBmp(nameof(Merge_Cells_128));
        internal static System.Drawing.Bitmap Merge_Cells_16 => GetResourceBmp(nameof(Merge_Cells_16));
        internal static System.Drawing.Bitmap Merge_Cells_20 => GetResourceBmp(nameof(Merge_Cells_20));
        internal static System.Drawing.Bitmap Merge_Cells_24 => GetResourceBmp(nameof(Merge_Cells_24));
        internal static System.Drawing.Bitmap Merge_Cells_48 => GetResourceBmp(nameof(Merge_Cells_48));
        internal static System.Drawing.Bitmap Merge_Cells_64 => GetResourceBmp(nameof(Merge_Cells_64));
        internal static System.Drawing.Bitmap Merge_Cells_32 => GetResourceBmp(nameof(Merge_Cells_32));
        /// <summary>
        /// Repeat_Overridden has a two-word base name and puts 32 last. Repeat_Overridden_32 still
        /// sends "Repeat_Overridden_32".
        /// </summary>
        internal static System.Drawing.Bitmap Repeat_Overridden_128 => GetResourceBmp(nameof(Repeat_Overridden_128));
        internal static System.Drawing.Bitmap Repeat_Overridden_16 => GetResourceBmp(nameof(Repeat_Overridden_16));
        internal static System.Drawing.Bitmap Repeat_Overridden_20 => GetResourceBmp(nameof(Repeat_Overridden_20));
        internal static System.Drawing.Bitmap Repeat_Overridden_24 => GetResourceBmp(nameof(Repeat_Overridden_24));
        internal static System.Drawing.Bitmap Repeat_Overridden_48 => GetResourceBmp(nameof(Repeat_Overridden_48));
        internal static System.Drawing.Bitmap Repeat_Overridden_64 => GetResourceBmp(nameof(Repeat_Overridden_64));
        internal static System.Drawing.Bitmap Repeat_Overridden_32 => GetResourceBmp(nameof(Repeat_Overridden_32));
        /// <summary>
        /// Font_increase and the Font_decrease group below are separate sets whose keys differ only
        /// in the second word, for example "Font_increase_48" and "Font_decrease_48".
        /// </summary>
        internal static System.Drawing.Bitmap Font_increase_128 => GetResourceBmp(nameof(Font_increase_128));
        internal static System.Drawing.Bitmap Font_increase_16 => GetResourceBmp(nameof(Font_increase_16));
        internal static System.Drawing.Bitmap Font_increase_20 => GetResourceBmp(nameof(Font_increase_20));
        internal static System.Drawing.Bitmap Font_increase_24 => GetResourceBmp(nameof(Font_increase_24));
        internal static System.Drawing.Bitmap Font_increase_48 => GetResourceBmp(nameof(Font_increase_48));
        internal static System.Drawing.Bitmap Font_increase_64 => GetResourceBmp(nameof(Font_increase_64));
        internal static System.Drawing.Bitmap Font_increase_32 => GetResourceBmp(nameof(Font_increase_32));
        /// <summary>
        /// Font_decrease mirrors Font_increase in suffixes and order, with 32 declared after 64.
        /// </summary>
        internal static System.Drawing.Bitmap Font_decrease_128 => GetResourceBmp(nameof(Font_decrease_128));
        internal static System.Drawing.Bitmap Font_decrease_16 => GetResourceBmp(nameof(Font_decrease_16));
        internal static System.Drawing.Bitmap Font_decrease_20 => GetResourceBmp(nameof(Font_decrease_20));
        internal static System.Drawing.Bitmap Font_decrease_24 => GetResourceBmp(nameof(Font_decrease_24));
        internal static System.Drawing.Bitmap Font_decrease_48 => GetResourceBmp(nameof(Font_decrease_48));
        internal static System.Drawing.Bitmap Font_decrease_64 => GetResourceBmp(nameof(Font_decrease_64));
        internal static System.Drawing.Bitmap Font_decrease_32 => GetResourceBmp(nameof(Font_decrease_32));
        /// <summary>
        /// kMeet starts with a lower-case k, and nameof keeps it, so the key is "kMeet_128", not a
        /// capitalised form. This group also declares 32 last and ends the class body with seven
        /// members like the rest.
        /// </summary>
        internal static System.Drawing.Bitmap kMeet_128 => GetResourceBmp(nameof(kMeet_128));
        internal static System.Drawing.Bitmap kMeet_16 => GetResourceBmp(nameof(kMeet_16));
        internal static System.Drawing.Bitmap kMeet_20 => GetResourceBmp(nameof(kMeet_20));
        internal static System.Drawing.Bitmap kMeet_24 => GetResourceBmp(nameof(kMeet_24));
        internal static System.Drawing.Bitmap kMeet_48 => GetResourceBmp(nameof(kMeet_48));
        internal static System.Drawing.Bitmap kMeet_64 => GetResourceBmp(nameof(kMeet_64));
        internal static System.Drawing.Bitmap kMeet_32 => GetResourceBmp(nameof(kMeet_32));
    }
}
