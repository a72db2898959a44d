/*
 * Exposes a fixed set of bitmaps as static read-only properties, and each one hands its own
 * identifier, produced by nameof, to GetResourceBmp and returns whatever that call yields. A name
 * joins an image family to a numeric suffix, so one picture appears under several suffixes such as
 * 16, 20, 24, 32, 48, 64 and 128, and a caller picks one by choosing the property. The properties
 * hold no field and keep no result, so each read runs GetResourceBmp again with the same key. No
 * property depends on another, so their order and grouping have no effect on behaviour.
 */
namespace MailClient {
    /// <summary>
    /// Provides access to image resources stored in multi-resolution format.
    /// </summary>
    internal partial class Resources_MultiResImages
    {

        /// <summary>
        /// The getter is expression-bodied, so nothing is stored and every read of Justify_64 calls
        /// GetResourceBmp anew. nameof(Justify_64) becomes the text "Justify_64" at compile time,
        /// and that text is the lookup key. Renaming the property with a refactoring tool renames
        /// the key too, so the stored resource entry must carry the new name as well. Among these
        /// properties Justify appears only with the 64 suffix.
        /// </summary>
        internal static System.Drawing.Bitmap Justify_64 => GetResourceBmp(nameof(Justify_64));
        /// <summary>
        /// LeftAlign shows the pattern most families follow: seven properties with suffixes 128,
        /// 16, 20, 24, 32, 48 and 64. They are sorted by name text, not by number, so "128" comes
        /// before "16" because '2' sorts before '6'. A new size can go anywhere in the list, since
        /// placement changes nothing.
        /// </summary>
        internal static System.Drawing.Bitmap LeftAlign_128 => GetResourceBmp(nameof(LeftAlign_128));
        internal static System.Drawing.Bitmap LeftAlign_16 => GetResourceBmp(nameof(LeftAlign_16));
        /// <summary>
        /// Each size has its own key, and nothing here builds one size from another. LeftAlign_20
        /// asks for "LeftAlign_20" and never touches LeftAlign_16 or LeftAlign_24, so what the 20
        /// variant holds depends only on GetResourceBmp and the entry under that exact name.
        /// </summary>
        internal static System.Drawing.Bitmap LeftAlign_20 => GetResourceBmp(nameof(LeftAlign_20));
        internal static System.Drawing.Bitmap LeftAlign_24 => GetResourceBmp(nameof(LeftAlign_24));
        internal static System.Drawing.Bitmap LeftAlign_32 => GetResourceBmp(nameof(LeftAlign_32));
        internal static System.Drawing.Bitmap LeftAlign_48 => GetResourceBmp(nameof(LeftAlign_48));
        internal static System.Drawing.Bitmap LeftAlign_64 => GetResourceBmp(nameof(LeftAlign_64));
        /// <summary>
        /// Link has the same seven suffixes. A caller that wants one bitmap for several controls
        /// has to keep the value it read, because reading Link_16 twice makes two GetResourceBmp
        /// calls with the same key "Link_16".
        /// </summary>
        internal static System.Drawing.Bitmap Link_128 => GetResourceBmp(nameof(Link_128));
        internal static System.Drawing.Bitmap Link_16 => GetResourceBmp(nameof(Link_16));
        internal static System.Drawing.Bitmap Link_20 => GetResourceBmp(nameof(Link_20));
        internal static System.Drawing.Bitmap Link_24 => GetResourceBmp(nameof(Link_24));
        internal static System.Drawing.Bitmap Link_32 => GetResourceBmp(nameof(Link_32));
        internal static System.Drawing.Bitmap Link_48 => GetResourceBmp(nameof(Link_48));
        internal static System.Drawing.Bitmap Link_64 => GetResourceBmp(nameof(Link_64));
        /// <summary>
        /// List and NumberedList are separate keys. Their shared word does not join them, since
        /// each property passes its whole identifier, for example "List_24" against
        /// "NumberedList_24".
        /// </summary>
        internal static System.Drawing.Bitmap List_128 => GetResourceBmp(nameof(List_128));
        internal static System.Drawing.Bitmap List_16 => GetResourceBmp(nameof(List_16));
        internal static System.Drawing.Bitmap List_20 => GetResourceBmp(nameof(List_20));
        internal static System.Drawing.Bitmap List_24 => GetResourceBmp(nameof(List_24));
        internal static System.Drawing.Bitmap List_32 => GetResourceBmp(nameof(List_32));
        internal static System.Drawing.Bitmap List_48 => GetResourceBmp(nameof(List_48));
        internal static System.Drawing.Bitmap List_64 => GetResourceBmp(nameof(List_64));
        /// <summary>
        /// Mail has seven suffixes. Nothing here checks the size of the returned image against the
        /// suffix, so the only tie between Mail_32 and the number 32 is the key text GetResourceBmp
        /// receives.
        /// </summary>
        internal static System.Drawing.Bitmap Mail_128 => GetResourceBmp(nameof(Mail_128));
        internal static System.Drawing.Bitmap Mail_16 => GetResourceBmp(nameof(Mail_16));
        internal static System.Drawing.Bitmap Mail_20 => GetResourceBmp(nameof(Mail_20));
        internal static System.Drawing.Bitmap Mail_24 => GetResourceBmp(nameof(Mail_24));
        internal static System.Drawing.Bitmap Mail_32 => GetResourceBmp(nameof(Mail_32));
        internal static System.Drawing.Bitmap Mail_48 => GetResourceBmp(nameof(Mail_48));
        internal static System.Drawing.Bitmap Mail_64 => GetResourceBmp(nameof(Mail_64));
        /// <summary>
        /// Marked is declared before Mark, but the order means nothing. The strings differ,
        /// "Marked_16" against "Mark_16", so telling the two families apart rests on GetResourceBmp
        /// matching the full name.
        /// </summary>
        internal static System.Drawing.Bitmap Marked_128 => GetResourceBmp(nameof(Marked_128));
        internal static System.Drawing.Bitmap Marked_16 => GetResourceBmp(nameof(Marked_16));
        internal static System.Drawing.Bitmap Marked_20 => GetResourceBmp(nameof(Marked_20));
        internal static System.Drawing.Bitmap Marked_24 => GetResourceBmp(nameof(Marked_24));
        internal static System.Drawing.Bitmap Marked_32 => GetResourceBmp(nameof(Marked_32));
        internal static System.Drawing.Bitmap Marked_48 => GetResourceBmp(nameof(Marked_48));
        internal static System.Drawing.Bitmap Marked_64 => GetResourceBmp(nameof(Marked_64));
        /// <summary>
        /// Mark has the full set of seven suffixes, from Mark_128 down to Mark_64 in text order.
        /// </summary>
        internal static System.Drawing.Bitmap Mark_128 => GetResourceBmp(nameof(Mark_128));
        internal static System.Drawing.Bitmap Mark_16 => GetResourceBmp(nameof(Mark_16));
        internal static System.Drawing.Bitmap Mark_20 => GetResourceBmp(nameof(Mark_20));
        internal static System.Drawing.Bitmap Mark_24 => GetResourceBmp(nameof(Mark_24));
        internal static System.Drawing.Bitmap Mark_32 => GetResourceBmp(nameof(Mark_32));
        internal static System.Drawing.Bitmap Mark_48 => GetResourceBmp(nameof(Mark_48));
        internal static System.Drawing.Bitmap Mark_64 => GetResourceBmp(nameof(Mark_64));
        /// <summary>
        /// Month has seven suffixes. Week and WorkWeek further down are separate families with
        /// their own keys, and Month shares none of them.
        /// </summary>
        internal static System.Drawing.Bitmap Month_128 => GetResourceBmp(nameof(Month_128));
        internal static System.Drawing.Bitmap Month_16 => GetResourceBmp(nameof(Month_16));
        internal static System.Drawing.Bitmap Month_20 => GetResourceBmp(nameof(Month_20));
        internal static System.Drawing.Bitmap Month_24 => GetResourceBmp(nameof(Month_24));
        internal static System.Drawing.Bitmap Month_32 => GetResourceBmp(nameof(Month_32));
        internal static System.Drawing.Bitmap Month_48 => GetResourceBmp(nameof(Month_48));
        internal static System.Drawing.Bitmap Month_64 => GetResourceBmp(nameof(Month_64));
        /// <summary>
        /// New has seven suffixes; each getter passes strings such as "New_48" with no extra prefix
        /// added in this code.
        /// </summary>
        internal static System.Drawing.Bitmap New_128 => GetResourceBmp(nameof(New_128));
        internal static System.Drawing.Bitmap New_16 => GetResourceBmp(nameof(New_16));
        internal static System.Drawing.Bitmap New_20 => GetResourceBmp(nameof(New_20));
        internal static System.Drawing.Bitmap New_24 => GetResourceBmp(nameof(New_24));
        internal static System.Drawing.Bitmap New_32 => GetResourceBmp(nameof(New_32));
        internal static System.Drawing.Bitmap New_48 => GetResourceBmp(nameof(New_48));
        internal static System.Drawing.Bitmap New_64 => GetResourceBmp(nameof(New_64));
        /// <summary>
        /// Next has seven suffixes and pairs by name with Previous below, but each of the fourteen
        /// properties fetches its own key on its own.
        /// </summary>
        internal static System.Drawing.Bitmap Next_128 => GetResourceBmp(nameof(Next_128));
        internal static System.Drawing.Bitmap Next_16 => GetResourceBmp(nameof(Next_16));
        internal static System.Drawing.Bitmap Next_20 => GetResourceBmp(nameof(Next_20));
        internal static System.Drawing.Bitmap Next_24 => GetResourceBmp(nameof(Next_24));
        internal static System.Drawing.Bitmap Next_32 => GetResourceBmp(nameof(Next_32));
        internal static System.Drawing.Bitmap Next_48 => GetResourceBmp(nameof(Next_48));
        internal static System.Drawing.Bitmap Next_64 => GetResourceBmp(nameof(Next_64));
        /// <summary>
        /// NumberedList has seven suffixes. Its key text is longer than List's, yet both follow the
        /// same family, underscore, suffix form.
        /// </summary>
        internal static System.Drawing.Bitmap NumberedList_128 => GetResourceBmp(nameof(NumberedList_128));
        internal static System.Drawing.Bitmap NumberedList_16 => GetResourceBmp(nameof(NumberedList_16));
        internal static System.Drawing.Bitmap NumberedList_20 => GetResourceBmp(nameof(NumberedList_20));
        internal static System.Drawing.Bitmap NumberedList_24 => GetResourceBmp(nameof(NumberedList_24));
        internal static System.Drawing.Bitmap NumberedList_32 => GetResourceBmp(nameof(NumberedList_32));
        internal static System.Drawing.Bitmap NumberedList_48 => GetResourceBmp(nameof(NumberedList_48));
        internal static System.Drawing.Bitmap NumberedList_64 => GetResourceBmp(nameof(NumberedList_64));
        /// <summary>
        /// Outdent has seven suffixes, each read forwarding a key such as "Outdent_20".
        /// </summary>
        internal static System.Drawing.Bitmap Outdent_128 => GetResourceBmp(nameof(Outdent_128));
        internal static System.Drawing.Bitmap Outdent_16 => GetResourceBmp(nameof(Outdent_16));
        internal static System.Drawing.Bitmap Outdent_20 => GetResourceBmp(nameof(Outdent_20));
        internal static System.Drawing.Bitmap Outdent_24 => GetResourceBmp(nameof(Outdent_24));
        internal static System.Drawing.Bitmap Outdent_32 => GetResourceBmp(nameof(Outdent_32));
        internal static System.Drawing.Bitmap Outdent_48 => GetResourceBmp(nameof(Outdent_48));
        internal static System.Drawing.Bitmap Outdent_64 => GetResourceBmp(nameof(Outdent_64));
        /// <summary>
        /// Paste has seven suffixes. Like every property here, Paste_16 is read-only: it has no
        /// setter, so a caller cannot swap the image through this class.
        /// </summary>
        internal static System.Drawing.Bitmap Paste_128 => GetResourceBmp(nameof(Paste_128));
        internal static System.Drawing.Bitmap Paste_16 => GetResourceBmp(nameof(Paste_16));
        internal static System.Drawing.Bitmap Paste_20 => GetResourceBmp(nameof(Paste_20));
        internal static System.Drawing.Bitmap Paste_24 => GetResourceBmp(nameof(Paste_24));
        internal static System.Drawing.Bitmap Paste_32 => GetResourceBmp(nameof(Paste_32));
        internal static System.Drawing.Bitmap Paste_48 => GetResourceBmp(nameof(Paste_48));
        internal static System.Drawing.Bitmap Paste_64 => GetResourceBmp(nameof(Paste_64));
        /// <summary>
        /// Picture has seven suffixes, from "Picture_128" to "Picture_64".
        /// </summary>
        internal static System.Drawing.Bitmap Picture_128 => GetResourceBmp(nameof(Picture_128));
        internal static System.Drawing.Bitmap Picture_16 => GetResourceBmp(nameof(Picture_16));
        internal static System.Drawing.Bitmap Picture_20 => GetResourceBmp(nameof(Picture_20));
        internal static System.Drawing.Bitmap Picture_24 => GetResourceBmp(nameof(Picture_24));
        internal static System.Drawing.Bitmap Picture_32 => GetResourceBmp(nameof(Picture_32));
        internal static System.Drawing.Bitmap Picture_48 => GetResourceBmp(nameof(Picture_48));
        internal static System.Drawing.Bitmap Picture_64 => GetResourceBmp(nameof(Picture_64));
        /// <summary>
        /// Previous has seven suffixes, matching Next above one for one, 128 through 64.
        /// </summary>
        internal static System.Drawing.Bitmap Previous_128 => GetResourceBmp(nameof(Previous_128));
        internal static System.Drawing.Bitmap Previous_16 => GetResourceBmp(nameof(Previous_16));
        internal static System.Drawing.Bitmap Previous_20 => GetResourceBmp(nameof(Previous_20));
        internal static System.Drawing.Bitmap Previous_24 => GetResourceBmp(nameof(Previous_24));
        internal static System.Drawing.Bitmap Previous_32 => GetResourceBmp(nameof(Previous_32));
        internal static System.Drawing.Bitmap Previous_48 => GetResourceBmp(nameof(Previous_48));
        internal static System.Drawing.Bitmap Previous_64 => GetResourceBmp(nameof(Previous_64));
        /// <summary>
        /// Redo has seven suffixes, and Undo further down has the same set.
        /// </summary>
        internal static System.Drawing.Bitmap Redo_128 => GetResourceBmp(nameof(Redo_128));
        internal static System.Drawing.Bitmap Redo_16 => GetResourceBmp(nameof(Redo_16));
        internal static System.Drawing.Bitmap Redo_20 => GetResourceBmp(nameof(Redo_20));
        internal static System.Drawing.Bitmap Redo_24 => GetResourceBmp(nameof(Redo_24));
        internal static System.Drawing.Bitmap Redo_32 => GetResourceBmp(nameof(Redo_32));
        internal static System.Drawing.Bitmap Redo_48 => GetResourceBmp(nameof(Redo_48));
        internal static System.Drawing.Bitmap Redo_64 => GetResourceBmp(nameof(Redo_64));
        /// <summary>
        /// Refresh has seven suffixes; reading Refresh_24 in a loop calls GetResourceBmp once per
        /// pass.
        /// </summary>
        internal static System.Drawing.Bitmap Refresh_128 => GetResourceBmp(nameof(Refresh_128));
        internal static System.Drawing.Bitmap Refresh_16 => GetResourceBmp(nameof(Refresh_16));
        internal static System.Drawing.Bitmap Refresh_20 => GetResourceBmp(nameof(Refresh_20));
        internal static System.Drawing.Bitmap Refresh_24 => GetResourceBmp(nameof(Refresh_24));
        internal static System.Drawing.Bitmap Refresh_32 => GetResourceBmp(nameof(Refresh_32));
        internal static System.Drawing.Bitmap Refresh_48 => GetResourceBmp(nameof(Refresh_48));
        internal static System.Drawing.Bitmap Refresh_64 => GetResourceBmp(nameof(Refresh_64));
        /// <summary>
        /// ReplyAll stops at 48 in this run. Its 64 variant is declared further down, after
        /// Attachment and DistributionList, and still works the same way because a property's
        /// position plays no part in lookup.
        /// </summary>
        internal static System.Drawing.Bitmap ReplyAll_128 => GetResourceBmp(nameof(ReplyAll_128));
        internal static System.Drawing.Bitmap ReplyAll_16 => GetResourceBmp(nameof(ReplyAll_16));
        internal static System.Drawing.Bitmap ReplyAll_20 => GetResourceBmp(nameof(ReplyAll_20));
        internal static System.Drawing.Bitmap ReplyAll_24 => GetResourceBmp(nameof(ReplyAll_24));
        internal static System.Drawing.Bitmap ReplyAll_32 => GetResourceBmp(nameof(ReplyAll_32));
        internal static System.Drawing.Bitmap ReplyAll_48 => GetResourceBmp(nameof(ReplyAll_48));
        /// <summary>
        /// Reply has seven suffixes including 64. Its keys start with "Reply_", which keeps them
        /// apart from the "ReplyAll_" keys above.
        /// </summary>
        internal static System.Drawing.Bitmap Reply_128 => GetResourceBmp(nameof(Reply_128));
        internal static System.Drawing.Bitmap Reply_16 => GetResourceBmp(nameof(Reply_16));
        internal static System.Drawing.Bitmap Reply_20 => GetResourceBmp(nameof(Reply_20));
        internal static System.Drawing.Bitmap Reply_24 => GetResourceBmp(nameof(Reply_24));
        internal static System.Drawing.Bitmap Reply_32 => GetResourceBmp(nameof(Reply_32));
        internal static System.Drawing.Bitmap Reply_48 => GetResourceBmp(nameof(Reply_48));
        internal static System.Drawing.Bitmap Reply_64 => GetResourceBmp(nameof(Reply_64));
        /// <summary>
        /// RightAlign has seven suffixes and goes with LeftAlign and Justify by name only; no code
        /// here links the alignment families.
        /// </summary>
        internal static System.Drawing.Bitmap RightAlign_128 => GetResourceBmp(nameof(RightAlign_128));
        internal static System.Drawing.Bitmap RightAlign_16 => GetResourceBmp(nameof(RightAlign_16));
        internal static System.Drawing.Bitmap RightAlign_20 => GetResourceBmp(nameof(RightAlign_20));
        internal static System.Drawing.Bitmap RightAlign_24 => GetResourceBmp(nameof(RightAlign_24));
        internal static System.Drawing.Bitmap RightAlign_32 => GetResourceBmp(nameof(RightAlign_32));
        internal static System.Drawing.Bitmap RightAlign_48 => GetResourceBmp(nameof(RightAlign_48));
        internal static System.Drawing.Bitmap RightAlign_64 => GetResourceBmp(nameof(RightAlign_64));
        /// <summary>
        /// Signature comes before Sign in the list, and each has seven suffixes. "Signature_16" and
        /// "Sign_16" are different keys, so one never falls back to the other in this code.
        /// </summary>
        internal static System.Drawing.Bitmap Signature_128 => GetResourceBmp(nameof(Signature_128));
        internal static System.Drawing.Bitmap Signature_16 => GetResourceBmp(nameof(Signature_16));
        internal static System.Drawing.Bitmap Signature_20 => GetResourceBmp(nameof(Signature_20));
        internal static System.Drawing.Bitmap Signature_24 => GetResourceBmp(nameof(Signature_24));
        internal static System.Drawing.Bitmap Signature_32 => GetResourceBmp(nameof(Signature_32));
        internal static System.Drawing.Bitmap Signature_48 => GetResourceBmp(nameof(Signature_48));
        internal static System.Drawing.Bitmap Signature_64 => GetResourceBmp(nameof(Signature_64));
        /// <summary>
        /// Sign has seven suffixes, each passing a key such as "Sign_32".
        /// </summary>
        internal static System.Drawing.Bitmap Sign_128 => GetResourceBmp(nameof(Sign_128));
        internal static System.Drawing.Bitmap Sign_16 => GetResourceBmp(nameof(Sign_16));
        internal static System.Drawing.Bitmap Sign_20 => GetResourceBmp(nameof(Sign_20));
        internal static System.Drawing.Bitmap Sign_24 => GetResourceBmp(nameof(Sign_24));
        internal static System.Drawing.Bitmap Sign_32 => GetResourceBmp(nameof(Sign_32));
        internal static System.Drawing.Bitmap Sign_48 => GetResourceBmp(nameof(Sign_48));
        internal static System.Drawing.Bitmap Sign_64 => GetResourceBmp(nameof(Sign_64));
        /// <summary>
        /// Smile has seven suffixes, from Smile_128 to Smile_64.
        /// </summary>
        internal static System.Drawing.Bitmap Smile_128 => GetResourceBmp(nameof(Smile_128));
        internal static System.Drawing.Bitmap Smile_16 => GetResourceBmp(nameof(Smile_16));
        internal static System.Drawing.Bitmap Smile_20 => GetResourceBmp(nameof(Smile_20));
        internal static System.Drawing.Bitmap Smile_24 => GetResourceBmp(nameof(Smile_24));
        internal static System.Drawing.Bitmap Smile_32 => GetResourceBmp(nameof(Smile_32));
        internal static System.Drawing.Bitmap Smile_48 => GetResourceBmp(nameof(Smile_48));
        internal static System.Drawing.Bitmap Smile_64 => GetResourceBmp(nameof(Smile_64));
        /// <summary>
        /// Symbol has seven suffixes and follows the same one-line getter as the families above.
        /// </summary>
        internal static System.Drawing.Bitmap Symbol_128 => GetResourceBmp(nameof(Symbol_128));
        internal static System.Drawing.Bitmap Symbol_16 => GetResourceBmp(nameof(Symbol_16));
        internal static System.Drawing.Bitmap Symbol_20 => GetResourceBmp(nameof(Symbol_20));
        internal static System.Drawing.Bitmap Symbol_24 => GetResourceBmp(nameof(Symbol_24));
        internal static System.Drawing.Bitmap Symbol_32 => GetResourceBmp(nameof(Symbol_32));
        internal static System.Drawing.Bitmap Symbol_48 => GetResourceBmp(nameof(Symbol_48));
        internal static System.Drawing.Bitmap Symbol_64 => GetResourceBmp(nameof(Symbol_64));
        /// <summary>
        /// Table has seven suffixes; Table_48 returns exactly what GetResourceBmp returns for
        /// "Table_48".
        /// </summary>
        internal static System.Drawing.Bitmap Table_128 => GetResourceBmp(nameof(Table_128));
        internal static System.Drawing.Bitmap Table_16 => GetResourceBmp(nameof(Table_16));
        internal static System.Drawing.Bitmap Table_20 => GetResourceBmp(nameof(Table_20));
        internal static System.Drawing.Bitmap Table_24 => GetResourceBmp(nameof(Table_24));
        internal static System.Drawing.Bitmap Table_32 => GetResourceBmp(nameof(Table_32));
        internal static System.Drawing.Bitmap Table_48 => GetResourceBmp(nameof(Table_48));
        internal static System.Drawing.Bitmap Table_64 => GetResourceBmp(nameof(Table_64));
        /// <summary>
        /// Task has seven suffixes. Because nameof is used, Task_16 yields the text "Task_16" even
        /// though Task is also a common type name.
        /// </summary>
        internal static System.Drawing.Bitmap Task_128 => GetResourceBmp(nameof(Task_128));
        internal static System.Drawing.Bitmap Task_16 => GetResourceBmp(nameof(Task_16));
        internal static System.Drawing.Bitmap Task_20 => GetResourceBmp(nameof(Task_20));
        internal static System.Drawing.Bitmap Task_24 => GetResourceBmp(nameof(Task_24));
        internal static System.Drawing.Bitmap Task_32 => GetResourceBmp(nameof(Task_32));
        internal static System.Drawing.Bitmap Task_48 => GetResourceBmp(nameof(Task_48));
        internal static System.Drawing.Bitmap Task_64 => GetResourceBmp(nameof(Task_64));
        /// <summary>
        /// TimeZone has seven suffixes; its keys keep the capital Z, as in "TimeZone_24", because
        /// nameof copies the identifier character for character.
        /// </summary>
        internal static System.Drawing.Bitmap TimeZone_128 => GetResourceBmp(nameof(TimeZone_128));
        internal static System.Drawing.Bitmap TimeZone_16 => GetResourceBmp(nameof(TimeZone_16));
        internal static System.Drawing.Bitmap TimeZone_20 => GetResourceBmp(nameof(TimeZone_20));
        internal static System.Drawing.Bitmap TimeZone_24 => GetResourceBmp(nameof(TimeZone_24));
        internal static System.Drawing.Bitmap TimeZone_32 => GetResourceBmp(nameof(TimeZone_32));
        internal static System.Drawing.Bitmap TimeZone_48 => GetResourceBmp(nameof(TimeZone_48));
        internal static System.Drawing.Bitmap TimeZone_64 => GetResourceBmp(nameof(TimeZone_64));
        /// <summary>
        /// Trash has seven suffixes, each one getter and one key.
        /// </summary>
        internal static System.Drawing.Bitmap Trash_128 => GetResourceBmp(nameof(Trash_128));
        internal static System.Drawing.Bitmap Trash_16 => GetResourceBmp(nameof(Trash_16));
        internal static System.Drawing.Bitmap Trash_20 => GetResourceBmp(nameof(Trash_20));
        internal static System.Drawing.Bitmap Trash_24 => GetResourceBmp(nameof(Trash_24));
        internal static System.Drawing.Bitmap Trash_32 => GetResourceBmp(nameof(Trash_32));
        internal static System.Drawing.Bitmap Trash_48 => GetResourceBmp(nameof(Trash_48));
        internal static System.Drawing.Bitmap Trash_64 => GetResourceBmp(nameof(Trash_64));
        /// <summary>
        /// Underline has seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Underline_128 => GetResourceBmp(nameof(Underline_128));
        internal static System.Drawing.Bitmap Underline_16 => GetResourceBmp(nameof(Underline_16));
        internal static System.Drawing.Bitmap Underline_20 => GetResourceBmp(nameof(Underline_20));
        internal static System.Drawing.Bitmap Underline_24 => GetResourceBmp(nameof(Underline_24));
        internal static System.Drawing.Bitmap Underline_32 => GetResourceBmp(nameof(Underline_32));
        internal static System.Drawing.Bitmap Underline_48 => GetResourceBmp(nameof(Underline_48));
        internal static System.Drawing.Bitmap Underline_64 => GetResourceBmp(nameof(Underline_64));
        /// <summary>
        /// Undo has seven suffixes, matching Redo.
        /// </summary>
        internal static System.Drawing.Bitmap Undo_128 => GetResourceBmp(nameof(Undo_128));
        internal static System.Drawing.Bitmap Undo_16 => GetResourceBmp(nameof(Undo_16));
        internal static System.Drawing.Bitmap Undo_20 => GetResourceBmp(nameof(Undo_20));
        internal static System.Drawing.Bitmap Undo_24 => GetResourceBmp(nameof(Undo_24));
        internal static System.Drawing.Bitmap Undo_32 => GetResourceBmp(nameof(Undo_32));
        internal static System.Drawing.Bitmap Undo_48 => GetResourceBmp(nameof(Undo_48));
        internal static System.Drawing.Bitmap Undo_64 => GetResourceBmp(nameof(Undo_64));
        /// <summary>
        /// Up has seven suffixes; the short family name still yields whole keys such as "Up_16".
        /// </summary>
        internal static System.Drawing.Bitmap Up_128 => GetResourceBmp(nameof(Up_128));
        internal static System.Drawing.Bitmap Up_16 => GetResourceBmp(nameof(Up_16));
        internal static System.Drawing.Bitmap Up_20 => GetResourceBmp(nameof(Up_20));
        internal static System.Drawing.Bitmap Up_24 => GetResourceBmp(nameof(Up_24));
        internal static System.Drawing.Bitmap Up_32 => GetResourceBmp(nameof(Up_32));
        internal static System.Drawing.Bitmap Up_48 => GetResourceBmp(nameof(Up_48));
        internal static System.Drawing.Bitmap Up_64 => GetResourceBmp(nameof(Up_64));
        /// <summary>
        /// Week has seven suffixes, and its keys stay distinct from "WorkWeek_" ones.
        /// </summary>
        internal static System.Drawing.Bitmap Week_128 => GetResourceBmp(nameof(Week_128));
        internal static System.Drawing.Bitmap Week_16 => GetResourceBmp(nameof(Week_16));
        internal static System.Drawing.Bitmap Week_20 => GetResourceBmp(nameof(Week_20));
        internal static System.Drawing.Bitmap Week_24 => GetResourceBmp(nameof(Week_24));
        internal static System.Drawing.Bitmap Week_32 => GetResourceBmp(nameof(Week_32));
        internal static System.Drawing.Bitmap Week_48 => GetResourceBmp(nameof(Week_48));
        internal static System.Drawing.Bitmap Week_64 => GetResourceBmp(nameof(Week_64));
        /// <summary>
        /// WorkWeek skips 20 here: it lists 128, 16, 24, 32, 48 and 64, and WorkWeek_20 is declared
        /// further down, completing the set of seven.
        /// </summary>
        internal static System.Drawing.Bitmap WorkWeek_128 => GetResourceBmp(nameof(WorkWeek_128));
        internal static System.Drawing.Bitmap WorkWeek_16 => GetResourceBmp(nameof(WorkWeek_16));
        internal static System.Drawing.Bitmap WorkWeek_24 => GetResourceBmp(nameof(WorkWeek_24));
        internal static System.Drawing.Bitmap WorkWeek_32 => GetResourceBmp(nameof(WorkWeek_32));
        internal static System.Drawing.Bitmap WorkWeek_48 => GetResourceBmp(nameof(WorkWeek_48));
        internal static System.Drawing.Bitmap WorkWeek_64 => GetResourceBmp(nameof(WorkWeek_64));
        /// <summary>
        /// Warning starts at 16 and runs to 64 here; Warning_128 is declared further down, so the
        /// family has seven suffixes in all.
        /// </summary>
        internal static System.Drawing.Bitmap Warning_16 => GetResourceBmp(nameof(Warning_16));
        internal static System.Drawing.Bitmap Warning_20 => GetResourceBmp(nameof(Warning_20));
        internal static System.Drawing.Bitmap Warning_24 => GetResourceBmp(nameof(Warning_24));
        internal static System.Drawing.Bitmap Warning_32 => GetResourceBmp(nameof(Warning_32));
        internal static System.Drawing.Bitmap Warning_48 => GetResourceBmp(nameof(Warning_48));
        internal static System.Drawing.Bitmap Warning_64 => GetResourceBmp(nameof(Warning_64));
        /// <summary>
        /// AgendaBoth exists only with suffixes 20 and 24, so a caller needing another size has no
        /// property for it in this class.
        /// </summary>
        internal static System.Drawing.Bitmap AgendaBoth_20 => GetResourceBmp(nameof(AgendaBoth_20));
        internal static System.Drawing.Bitmap AgendaBoth_24 => GetResourceBmp(nameof(AgendaBoth_24));
        /// <summary>
        /// Attachment has suffixes 20, 24 and 64 only; for example Attachment_16 is not declared.
        /// </summary>
        internal static System.Drawing.Bitmap Attachment_20 => GetResourceBmp(nameof(Attachment_20));
        internal static System.Drawing.Bitmap Attachment_24 => GetResourceBmp(nameof(Attachment_24));
        internal static System.Drawing.Bitmap Attachment_64 => GetResourceBmp(nameof(Attachment_64));
        /// <summary>
        /// DistributionList appears only with the 128 suffix, passing the key
        /// "DistributionList_128".
        /// </summary>
        internal static System.Drawing.Bitmap DistributionList_128 => GetResourceBmp(nameof(DistributionList_128));
        /// <summary>
        /// This is the 64 variant of ReplyAll, which fills the gap in the ReplyAll run above. Its
        /// key is "ReplyAll_64".
        /// </summary>
        internal static System.Drawing.Bitmap ReplyAll_64 => GetResourceBmp(nameof(ReplyAll_64));
        /// <summary>
        /// This is the 128 variant of Warning, declared apart from Warning_16 through Warning_64
        /// but fetched the same way.
        /// </summary>
        internal static System.Drawing.Bitmap Warning_128 => GetResourceBmp(nameof(Warning_128));
        /// <summary>
        /// This is the 20 variant of WorkWeek, which completes the seven suffixes started above;
        /// its key is "WorkWeek_20".
        /// </summary>
        internal static System.Drawing.Bitmap WorkWeek_20 => GetResourceBmp(nameof(WorkWeek_20));
        /// <summary>
        /// Chat has the full set of seven suffixes, declared together from here on.
        /// </summary>
        internal static System.Drawing.Bitmap Chat_128 => GetResourceBmp(nameof(Chat_128));
        internal static System.Drawing.Bitmap Chat_16 => GetResourceBmp(nameof(Chat_16));
        internal static System.Drawing.Bitmap Chat_20 => GetResourceBmp(nameof(Chat_20));
        internal static System.Drawing.Bitmap Chat_24 => GetResourceBmp(nameof(Chat_24));
        internal static System.Drawing.Bitmap Chat_32 => GetResourceBmp(nameof(Chat_32));
        internal static System.Drawing.Bitmap Chat_48 => GetResourceBmp(nameof(Chat_48));
        internal static System.Drawing.Bitmap Chat_64 => GetResourceBmp(nameof(Chat_64));
        /// <summary>
        /// Star has seven suffixes; as with every family, each one is its own GetResourceBmp call
        /// with its own key, such as "Star_32".
        /// </summary>
        internal static System.Drawing.Bitmap Star_128 => GetResourceBmp(nameof(Star_128));
        internal static System.Drawing.Bitmap Star_16 => GetResourceBmp(nameof(Star_16));
        internal static System.Drawing.Bitmap Star_20 => GetResourceBmp(nameof(Star_20));
        internal static System.Drawing.Bitmap Star_24 => GetResourceBmp(nameof(Star_24));
        internal static System.Drawing.Bitmap Star_32 => GetResourceBmp(nameof(Star_32));
        internal static System.Drawing.Bitmap Star_48 => GetResourceBmp(nameof(Star_48));
        internal static System.Drawing.Bitmap Star_64 => GetResourceBmp(nameof(Star_64));
        /// <summary>
        /// Details appears only with the 128 suffix, so a read passes "Details_128" and returns
        /// whatever GetResourceBmp gives for it.
        /// </summary>
        internal static System.Drawing.Bitmap Details_128 => GetResourceBmp(nameof(Details_128));
    }
}
