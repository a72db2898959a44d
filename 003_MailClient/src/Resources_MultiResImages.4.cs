/*
 * Exposes bitmap icons as static read-only properties of the partial class
 * Resources_MultiResImages, with each icon name offered in several variants that differ only by a
 * numeric suffix. Every getter passes one fixed string key to GetResourceBmp and returns that
 * call's result unchanged. Nothing is stored or cached here, so the properties share no state and
 * can be read in any order and any number of times. The string key, not the property name, decides
 * which resource is fetched. Most keys repeat the property name exactly, but the List_2 properties
 * pass a key that contains a space.
 */
namespace MailClient {
    internal partial class Resources_MultiResImages {

        /// <summary>
        /// First of the Attachment_small variants: suffixes 20, 24, 32, 48 and 64 are declared for
        /// this name, with no 16 or 128 property. Like every property below, this has a getter
        /// only, so callers can read the bitmap but never replace it.
        /// </summary>
        internal static System.Drawing.Bitmap Attachment_small_20 {
            get {
                // The literal is the lookup key and must match the stored resource name exactly,
                // including case and underscores. Renaming the property leaves this string, and so
                // the fetched image, unchanged.
                return GetResourceBmp("Attachment_small_20");
            }
        }
        
        internal static System.Drawing.Bitmap Attachment_small_24 {
            get {
                return GetResourceBmp("Attachment_small_24");
            }
        }
        
        /// <summary>
        /// Every read of this property runs GetResourceBmp again, because the getter holds no field
        /// of its own to return.
        /// </summary>
        internal static System.Drawing.Bitmap Attachment_small_32 {
            get {
                return GetResourceBmp("Attachment_small_32");
            }
        }
        
        internal static System.Drawing.Bitmap Attachment_small_48 {
            get {
                return GetResourceBmp("Attachment_small_48");
            }
        }
        
        internal static System.Drawing.Bitmap Attachment_small_64 {
            get {
                return GetResourceBmp("Attachment_small_64");
            }
        }
        
        /// <summary>
        /// Encrypt_small is a separate key family from Encryption and Dont_encrypt further down. It
        /// offers the full suffix set 16, 20, 24, 32, 48, 64 and 128, with 128 declared first.
        /// </summary>
        internal static System.Drawing.Bitmap Encrypt_small_128 {
            get {
                return GetResourceBmp("Encrypt_small_128");
            }
        }
        
        /// <summary>
        /// The variants are chosen only by the suffix in the key. For example, reading
        /// Encrypt_small_16 passes "Encrypt_small_16", and Encrypt_small_64 passes
        /// "Encrypt_small_64".
        /// </summary>
        internal static System.Drawing.Bitmap Encrypt_small_16 {
            get {
                return GetResourceBmp("Encrypt_small_16");
            }
        }
        
        internal static System.Drawing.Bitmap Encrypt_small_20 {
            get {
                return GetResourceBmp("Encrypt_small_20");
            }
        }
        
        internal static System.Drawing.Bitmap Encrypt_small_24 {
            get {
                return GetResourceBmp("Encrypt_small_24");
            }
        }
        
        internal static System.Drawing.Bitmap Encrypt_small_32 {
            get {
                return GetResourceBmp("Encrypt_small_32");
            }
        }
        
        internal static System.Drawing.Bitmap Encrypt_small_48 {
            get {
                return GetResourceBmp("Encrypt_small_48");
            }
        }
        
        internal static System.Drawing.Bitmap Encrypt_small_64 {
            get {
                return GetResourceBmp("Encrypt_small_64");
            }
        }
        
        /// <summary>
        /// Location and Location_small below are distinct families with distinct keys, so choosing
        /// one never falls back to the other. Both offer suffixes 16 through 128.
        /// </summary>
        internal static System.Drawing.Bitmap Location_128 {
            get {
                return GetResourceBmp("Location_128");
            }
        }
        
        internal static System.Drawing.Bitmap Location_16 {
            get {
                return GetResourceBmp("Location_16");
            }
        }
        
        /// <summary>
        /// The key again mirrors the property name character for character.
        /// </summary>
        internal static System.Drawing.Bitmap Location_20 {
            get {
                return GetResourceBmp("Location_20");
            }
        }
        
        internal static System.Drawing.Bitmap Location_24 {
            get {
                return GetResourceBmp("Location_24");
            }
        }
        
        internal static System.Drawing.Bitmap Location_32 {
            get {
                return GetResourceBmp("Location_32");
            }
        }
        
        internal static System.Drawing.Bitmap Location_48 {
            get {
                return GetResourceBmp("Location_48");
            }
        }
        
        internal static System.Drawing.Bitmap Location_64 {
            get {
                return GetResourceBmp("Location_64");
            }
        }
        
        /// <summary>
        /// Location_small family, all seven suffixes from 16 to 128. Each key keeps the "_small"
        /// segment ahead of the suffix.
        /// </summary>
        internal static System.Drawing.Bitmap Location_small_128 {
            get {
                return GetResourceBmp("Location_small_128");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_16 {
            get {
                return GetResourceBmp("Location_small_16");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_20 {
            get {
                return GetResourceBmp("Location_small_20");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_24 {
            get {
                return GetResourceBmp("Location_small_24");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_32 {
            get {
                return GetResourceBmp("Location_small_32");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_48 {
            get {
                return GetResourceBmp("Location_small_48");
            }
        }
        
        internal static System.Drawing.Bitmap Location_small_64 {
            get {
                return GetResourceBmp("Location_small_64");
            }
        }
        
        /// <summary>
        /// Clock family with the full suffix set. As elsewhere, the suffix in the property name and
        /// the suffix in the key are always the same number.
        /// </summary>
        internal static System.Drawing.Bitmap Clock_128 {
            get {
                return GetResourceBmp("Clock_128");
            }
        }
        
        internal static System.Drawing.Bitmap Clock_16 {
            get {
                return GetResourceBmp("Clock_16");
            }
        }
        
        internal static System.Drawing.Bitmap Clock_20 {
            get {
                return GetResourceBmp("Clock_20");
            }
        }
        
        internal static System.Drawing.Bitmap Clock_24 {
            get {
                return GetResourceBmp("Clock_24");
            }
        }
        
        internal static System.Drawing.Bitmap Clock_32 {
            get {
                return GetResourceBmp("Clock_32");
            }
        }
        
        internal static System.Drawing.Bitmap Clock_48 {
            get {
                return GetResourceBmp("Clock_48");
            }
        }
        
        /// <summary>
        /// Highest-numbered Clock variant below 128. The 128 variant is declared at the head of the
        /// family rather than at its end.
        /// </summary>
        internal static System.Drawing.Bitmap Clock_64 {
            get {
                return GetResourceBmp("Clock_64");
            }
        }
        
        /// <summary>
        /// Reminder family: seven properties, suffixes 16, 20, 24, 32, 48, 64 and 128, each
        /// forwarding a key identical to its name.
        /// </summary>
        internal static System.Drawing.Bitmap Reminder_128 {
            get {
                return GetResourceBmp("Reminder_128");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_16 {
            get {
                return GetResourceBmp("Reminder_16");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_20 {
            get {
                return GetResourceBmp("Reminder_20");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_24 {
            get {
                return GetResourceBmp("Reminder_24");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_32 {
            get {
                return GetResourceBmp("Reminder_32");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_48 {
            get {
                return GetResourceBmp("Reminder_48");
            }
        }
        
        internal static System.Drawing.Bitmap Reminder_64 {
            get {
                return GetResourceBmp("Reminder_64");
            }
        }
        
        /// <summary>
        /// Repeat_Overridden_small and Repeat_small below are separate families. The longer key is
        /// not derived from the shorter one, so each set must be present in the resources on its
        /// own.
        /// </summary>
        internal static System.Drawing.Bitmap Repeat_Overridden_small_128 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_128");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_Overridden_small_16 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_16");
            }
        }
        
        /// <summary>
        /// The suffix 20 sits between 16 and 24 in every family that offers it, so code stepping
        /// through sizes should not assume powers of two.
        /// </summary>
        internal static System.Drawing.Bitmap Repeat_Overridden_small_20 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_20");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_Overridden_small_24 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_24");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_Overridden_small_32 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_32");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_Overridden_small_48 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_48");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_Overridden_small_64 {
            get {
                return GetResourceBmp("Repeat_Overridden_small_64");
            }
        }
        
        /// <summary>
        /// Repeat_small family with the full seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Repeat_small_128 {
            get {
                return GetResourceBmp("Repeat_small_128");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_16 {
            get {
                return GetResourceBmp("Repeat_small_16");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_20 {
            get {
                return GetResourceBmp("Repeat_small_20");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_24 {
            get {
                return GetResourceBmp("Repeat_small_24");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_32 {
            get {
                return GetResourceBmp("Repeat_small_32");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_48 {
            get {
                return GetResourceBmp("Repeat_small_48");
            }
        }
        
        internal static System.Drawing.Bitmap Repeat_small_64 {
            get {
                return GetResourceBmp("Repeat_small_64");
            }
        }
        
        /// <summary>
        /// The flag2_cross family uses a lower-case key that starts with a digit-bearing word. Only
        /// suffixes 20, 24, 32, 48, 64 and 128 are declared; there is no flag2_cross_16 property.
        /// </summary>
        internal static System.Drawing.Bitmap flag2_cross_128 {
            get {
                return GetResourceBmp("flag2_cross_128");
            }
        }
        
        /// <summary>
        /// Lowest flag2_cross variant declared. Any caller wanting suffix 16 for this icon has no
        /// property to read.
        /// </summary>
        internal static System.Drawing.Bitmap flag2_cross_20 {
            get {
                return GetResourceBmp("flag2_cross_20");
            }
        }
        
        internal static System.Drawing.Bitmap flag2_cross_24 {
            get {
                return GetResourceBmp("flag2_cross_24");
            }
        }
        
        internal static System.Drawing.Bitmap flag2_cross_32 {
            get {
                return GetResourceBmp("flag2_cross_32");
            }
        }
        
        internal static System.Drawing.Bitmap flag2_cross_48 {
            get {
                return GetResourceBmp("flag2_cross_48");
            }
        }
        
        internal static System.Drawing.Bitmap flag2_cross_64 {
            get {
                return GetResourceBmp("flag2_cross_64");
            }
        }
        
        /// <summary>
        /// Cards family, all seven suffixes, with keys matching the property names.
        /// </summary>
        internal static System.Drawing.Bitmap Cards_128 {
            get {
                return GetResourceBmp("Cards_128");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_16 {
            get {
                return GetResourceBmp("Cards_16");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_20 {
            get {
                return GetResourceBmp("Cards_20");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_24 {
            get {
                return GetResourceBmp("Cards_24");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_32 {
            get {
                return GetResourceBmp("Cards_32");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_48 {
            get {
                return GetResourceBmp("Cards_48");
            }
        }
        
        internal static System.Drawing.Bitmap Cards_64 {
            get {
                return GetResourceBmp("Cards_64");
            }
        }
        
        /// <summary>
        /// The identifier List_2_128 cannot contain a space, so the underscore after List replaces
        /// a space in the key. The key passed is "List 2_128", and the same mapping holds for every
        /// List_2 property.
        /// </summary>
        internal static System.Drawing.Bitmap List_2_128 {
            get {
                // The space in this key is required. Writing "List_2_128" would name a different
                // resource than the one this family reads.
                return GetResourceBmp("List 2_128");
            }
        }
        
        /// <summary>
        /// Same space-to-underscore mapping: property List_2_16 reads key "List 2_16".
        /// </summary>
        internal static System.Drawing.Bitmap List_2_16 {
            get {
                return GetResourceBmp("List 2_16");
            }
        }
        
        internal static System.Drawing.Bitmap List_2_20 {
            get {
                return GetResourceBmp("List 2_20");
            }
        }
        
        internal static System.Drawing.Bitmap List_2_24 {
            get {
                return GetResourceBmp("List 2_24");
            }
        }
        
        internal static System.Drawing.Bitmap List_2_32 {
            get {
                return GetResourceBmp("List 2_32");
            }
        }
        
        internal static System.Drawing.Bitmap List_2_48 {
            get {
                return GetResourceBmp("List 2_48");
            }
        }
        
        internal static System.Drawing.Bitmap List_2_64 {
            get {
                return GetResourceBmp("List 2_64");
            }
        }
        
        /// <summary>
        /// Error_red family with the full suffix set. The "_red" part is part of the key and not a
        /// separate parameter, so no colour can be chosen at runtime.
        /// </summary>
        internal static System.Drawing.Bitmap Error_red_128 {
            get {
                return GetResourceBmp("Error_red_128");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_16 {
            get {
                return GetResourceBmp("Error_red_16");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_20 {
            get {
                return GetResourceBmp("Error_red_20");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_24 {
            get {
                return GetResourceBmp("Error_red_24");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_32 {
            get {
                return GetResourceBmp("Error_red_32");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_48 {
            get {
                return GetResourceBmp("Error_red_48");
            }
        }
        
        internal static System.Drawing.Bitmap Error_red_64 {
            get {
                return GetResourceBmp("Error_red_64");
            }
        }
        
        /// <summary>
        /// Mail_incoming and Mail_outgoing below are paired families, each with all seven suffixes
        /// and independent keys.
        /// </summary>
        internal static System.Drawing.Bitmap Mail_incoming_128 {
            get {
                return GetResourceBmp("Mail_incoming_128");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_16 {
            get {
                return GetResourceBmp("Mail_incoming_16");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_20 {
            get {
                return GetResourceBmp("Mail_incoming_20");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_24 {
            get {
                return GetResourceBmp("Mail_incoming_24");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_32 {
            get {
                return GetResourceBmp("Mail_incoming_32");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_48 {
            get {
                return GetResourceBmp("Mail_incoming_48");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_incoming_64 {
            get {
                return GetResourceBmp("Mail_incoming_64");
            }
        }
        
        /// <summary>
        /// Mail_outgoing family. Its keys differ from Mail_incoming only in that one word, so a
        /// typo between the two would silently fetch the other image.
        /// </summary>
        internal static System.Drawing.Bitmap Mail_outgoing_128 {
            get {
                return GetResourceBmp("Mail_outgoing_128");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_16 {
            get {
                return GetResourceBmp("Mail_outgoing_16");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_20 {
            get {
                return GetResourceBmp("Mail_outgoing_20");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_24 {
            get {
                return GetResourceBmp("Mail_outgoing_24");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_32 {
            get {
                return GetResourceBmp("Mail_outgoing_32");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_48 {
            get {
                return GetResourceBmp("Mail_outgoing_48");
            }
        }
        
        internal static System.Drawing.Bitmap Mail_outgoing_64 {
            get {
                return GetResourceBmp("Mail_outgoing_64");
            }
        }
        
        /// <summary>
        /// Note family, suffixes 16 through 128, keys equal to names.
        /// </summary>
        internal static System.Drawing.Bitmap Note_128 {
            get {
                return GetResourceBmp("Note_128");
            }
        }
        
        internal static System.Drawing.Bitmap Note_16 {
            get {
                return GetResourceBmp("Note_16");
            }
        }
        
        internal static System.Drawing.Bitmap Note_20 {
            get {
                return GetResourceBmp("Note_20");
            }
        }
        
        internal static System.Drawing.Bitmap Note_24 {
            get {
                return GetResourceBmp("Note_24");
            }
        }
        
        internal static System.Drawing.Bitmap Note_32 {
            get {
                return GetResourceBmp("Note_32");
            }
        }
        
        internal static System.Drawing.Bitmap Note_48 {
            get {
                return GetResourceBmp("Note_48");
            }
        }
        
        internal static System.Drawing.Bitmap Note_64 {
            get {
                return GetResourceBmp("Note_64");
            }
        }
        
        /// <summary>
        /// Offline family with all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Offline_128 {
            get {
                return GetResourceBmp("Offline_128");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_16 {
            get {
                return GetResourceBmp("Offline_16");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_20 {
            get {
                return GetResourceBmp("Offline_20");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_24 {
            get {
                return GetResourceBmp("Offline_24");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_32 {
            get {
                return GetResourceBmp("Offline_32");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_48 {
            get {
                return GetResourceBmp("Offline_48");
            }
        }
        
        internal static System.Drawing.Bitmap Offline_64 {
            get {
                return GetResourceBmp("Offline_64");
            }
        }
        
        /// <summary>
        /// Badge family with all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Badge_128 {
            get {
                return GetResourceBmp("Badge_128");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_16 {
            get {
                return GetResourceBmp("Badge_16");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_20 {
            get {
                return GetResourceBmp("Badge_20");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_24 {
            get {
                return GetResourceBmp("Badge_24");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_32 {
            get {
                return GetResourceBmp("Badge_32");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_48 {
            get {
                return GetResourceBmp("Badge_48");
            }
        }
        
        internal static System.Drawing.Bitmap Badge_64 {
            get {
                return GetResourceBmp("Badge_64");
            }
        }
        
        /// <summary>
        /// Widgets family declared with suffixes 20 to 128. Its 16 variant, Widgets_16, is declared
        /// separately further down, and declaration order has no effect on static property lookup.
        /// </summary>
        internal static System.Drawing.Bitmap Widgets_128 {
            get {
                return GetResourceBmp("Widgets_128");
            }
        }
        
        internal static System.Drawing.Bitmap Widgets_20 {
            get {
                return GetResourceBmp("Widgets_20");
            }
        }
        
        internal static System.Drawing.Bitmap Widgets_24 {
            get {
                return GetResourceBmp("Widgets_24");
            }
        }
        
        internal static System.Drawing.Bitmap Widgets_32 {
            get {
                return GetResourceBmp("Widgets_32");
            }
        }
        
        internal static System.Drawing.Bitmap Widgets_48 {
            get {
                return GetResourceBmp("Widgets_48");
            }
        }
        
        internal static System.Drawing.Bitmap Widgets_64 {
            get {
                return GetResourceBmp("Widgets_64");
            }
        }
        
        /// <summary>
        /// Dont_encrypt family offers only suffixes 32, 48, 64 and 128. Code picking a small
        /// variant for this name has no 16, 20 or 24 property to choose.
        /// </summary>
        internal static System.Drawing.Bitmap Dont_encrypt_128 {
            get {
                return GetResourceBmp("Dont_encrypt_128");
            }
        }
        
        /// <summary>
        /// Smallest Dont_encrypt variant declared.
        /// </summary>
        internal static System.Drawing.Bitmap Dont_encrypt_32 {
            get {
                return GetResourceBmp("Dont_encrypt_32");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_encrypt_48 {
            get {
                return GetResourceBmp("Dont_encrypt_48");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_encrypt_64 {
            get {
                return GetResourceBmp("Dont_encrypt_64");
            }
        }
        
        /// <summary>
        /// Dont_save_key family: only 32, 48, 64 and 128, the same reduced set as Dont_encrypt.
        /// </summary>
        internal static System.Drawing.Bitmap Dont_save_key_128 {
            get {
                return GetResourceBmp("Dont_save_key_128");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_save_key_32 {
            get {
                return GetResourceBmp("Dont_save_key_32");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_save_key_48 {
            get {
                return GetResourceBmp("Dont_save_key_48");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_save_key_64 {
            get {
                return GetResourceBmp("Dont_save_key_64");
            }
        }
        
        /// <summary>
        /// Dont_share_public_key family, also limited to suffixes 32, 48, 64 and 128.
        /// </summary>
        internal static System.Drawing.Bitmap Dont_share_public_key_128 {
            get {
                return GetResourceBmp("Dont_share_public_key_128");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_share_public_key_32 {
            get {
                return GetResourceBmp("Dont_share_public_key_32");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_share_public_key_48 {
            get {
                return GetResourceBmp("Dont_share_public_key_48");
            }
        }
        
        internal static System.Drawing.Bitmap Dont_share_public_key_64 {
            get {
                return GetResourceBmp("Dont_share_public_key_64");
            }
        }
        
        /// <summary>
        /// Encryption family, limited to 32, 48, 64 and 128. Its keys are distinct from
        /// Encrypt_small above.
        /// </summary>
        internal static System.Drawing.Bitmap Encryption_128 {
            get {
                return GetResourceBmp("Encryption_128");
            }
        }
        
        internal static System.Drawing.Bitmap Encryption_32 {
            get {
                return GetResourceBmp("Encryption_32");
            }
        }
        
        internal static System.Drawing.Bitmap Encryption_48 {
            get {
                return GetResourceBmp("Encryption_48");
            }
        }
        
        internal static System.Drawing.Bitmap Encryption_64 {
            get {
                return GetResourceBmp("Encryption_64");
            }
        }
        
        /// <summary>
        /// Keypair family offers all seven suffixes, unlike the reduced key-related families just
        /// above it.
        /// </summary>
        internal static System.Drawing.Bitmap Keypair_128 {
            get {
                return GetResourceBmp("Keypair_128");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_16 {
            get {
                return GetResourceBmp("Keypair_16");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_20 {
            get {
                return GetResourceBmp("Keypair_20");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_24 {
            get {
                return GetResourceBmp("Keypair_24");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_32 {
            get {
                return GetResourceBmp("Keypair_32");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_48 {
            get {
                return GetResourceBmp("Keypair_48");
            }
        }
        
        internal static System.Drawing.Bitmap Keypair_64 {
            get {
                return GetResourceBmp("Keypair_64");
            }
        }
        
        /// <summary>
        /// Save_public_key family with all seven suffixes, while the neighbouring Share_public_key
        /// family offers only four.
        /// </summary>
        internal static System.Drawing.Bitmap Save_public_key_128 {
            get {
                return GetResourceBmp("Save_public_key_128");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_16 {
            get {
                return GetResourceBmp("Save_public_key_16");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_20 {
            get {
                return GetResourceBmp("Save_public_key_20");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_24 {
            get {
                return GetResourceBmp("Save_public_key_24");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_32 {
            get {
                return GetResourceBmp("Save_public_key_32");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_48 {
            get {
                return GetResourceBmp("Save_public_key_48");
            }
        }
        
        internal static System.Drawing.Bitmap Save_public_key_64 {
            get {
                return GetResourceBmp("Save_public_key_64");
            }
        }
        
        /// <summary>
        /// Share_public_key family: suffixes 32, 48, 64 and 128 only, matching
        /// Dont_share_public_key.
        /// </summary>
        internal static System.Drawing.Bitmap Share_public_key_128 {
            get {
                return GetResourceBmp("Share_public_key_128");
            }
        }
        
        internal static System.Drawing.Bitmap Share_public_key_32 {
            get {
                return GetResourceBmp("Share_public_key_32");
            }
        }
        
        internal static System.Drawing.Bitmap Share_public_key_48 {
            get {
                return GetResourceBmp("Share_public_key_48");
            }
        }
        
        internal static System.Drawing.Bitmap Share_public_key_64 {
            get {
                return GetResourceBmp("Share_public_key_64");
            }
        }
        
        /// <summary>
        /// User_outline family, all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap User_outline_128 {
            get {
                return GetResourceBmp("User_outline_128");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_16 {
            get {
                return GetResourceBmp("User_outline_16");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_20 {
            get {
                return GetResourceBmp("User_outline_20");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_24 {
            get {
                return GetResourceBmp("User_outline_24");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_32 {
            get {
                return GetResourceBmp("User_outline_32");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_48 {
            get {
                return GetResourceBmp("User_outline_48");
            }
        }
        
        internal static System.Drawing.Bitmap User_outline_64 {
            get {
                return GetResourceBmp("User_outline_64");
            }
        }
        
        /// <summary>
        /// Edit family, all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Edit_128 {
            get {
                return GetResourceBmp("Edit_128");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_16 {
            get {
                return GetResourceBmp("Edit_16");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_20 {
            get {
                return GetResourceBmp("Edit_20");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_24 {
            get {
                return GetResourceBmp("Edit_24");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_32 {
            get {
                return GetResourceBmp("Edit_32");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_48 {
            get {
                return GetResourceBmp("Edit_48");
            }
        }
        
        internal static System.Drawing.Bitmap Edit_64 {
            get {
                return GetResourceBmp("Edit_64");
            }
        }
        
        /// <summary>
        /// The move family's keys are all lower case, and the key string is matched as written, so
        /// "Move_128" would not find this entry.
        /// </summary>
        internal static System.Drawing.Bitmap move_128 {
            get {
                return GetResourceBmp("move_128");
            }
        }
        
        internal static System.Drawing.Bitmap move_16 {
            get {
                return GetResourceBmp("move_16");
            }
        }
        
        internal static System.Drawing.Bitmap move_20 {
            get {
                return GetResourceBmp("move_20");
            }
        }
        
        internal static System.Drawing.Bitmap move_24 {
            get {
                return GetResourceBmp("move_24");
            }
        }
        
        internal static System.Drawing.Bitmap move_32 {
            get {
                return GetResourceBmp("move_32");
            }
        }
        
        internal static System.Drawing.Bitmap move_48 {
            get {
                return GetResourceBmp("move_48");
            }
        }
        
        internal static System.Drawing.Bitmap move_64 {
            get {
                return GetResourceBmp("move_64");
            }
        }
        
        /// <summary>
        /// Phone_outline family, all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap Phone_outline_128 {
            get {
                return GetResourceBmp("Phone_outline_128");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_16 {
            get {
                return GetResourceBmp("Phone_outline_16");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_20 {
            get {
                return GetResourceBmp("Phone_outline_20");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_24 {
            get {
                return GetResourceBmp("Phone_outline_24");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_32 {
            get {
                return GetResourceBmp("Phone_outline_32");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_48 {
            get {
                return GetResourceBmp("Phone_outline_48");
            }
        }
        
        internal static System.Drawing.Bitmap Phone_outline_64 {
            get {
                return GetResourceBmp("Phone_outline_64");
            }
        }
        
        /// <summary>
        /// The watch_filled family keeps lower-case keys like move, with all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap watch_filled_128 {
            get {
                return GetResourceBmp("watch_filled_128");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_16 {
            get {
                return GetResourceBmp("watch_filled_16");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_20 {
            get {
                return GetResourceBmp("watch_filled_20");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_24 {
            get {
                return GetResourceBmp("watch_filled_24");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_32 {
            get {
                return GetResourceBmp("watch_filled_32");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_48 {
            get {
                return GetResourceBmp("watch_filled_48");
            }
        }
        
        internal static System.Drawing.Bitmap watch_filled_64 {
            get {
                return GetResourceBmp("watch_filled_64");
            }
        }
        
        /// <summary>
        /// The 16 variant of Widgets, completing that family's suffixes 16 through 128 together
        /// with the properties declared earlier.
        /// </summary>
        internal static System.Drawing.Bitmap Widgets_16 {
            get {
                return GetResourceBmp("Widgets_16");
            }
        }
        
        /// <summary>
        /// The add_tag family uses lower-case keys and offers all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap add_tag_128 {
            get {
                return GetResourceBmp("add_tag_128");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_16 {
            get {
                return GetResourceBmp("add_tag_16");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_20 {
            get {
                return GetResourceBmp("add_tag_20");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_24 {
            get {
                return GetResourceBmp("add_tag_24");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_32 {
            get {
                return GetResourceBmp("add_tag_32");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_48 {
            get {
                return GetResourceBmp("add_tag_48");
            }
        }
        
        internal static System.Drawing.Bitmap add_tag_64 {
            get {
                return GetResourceBmp("add_tag_64");
            }
        }
        
        /// <summary>
        /// Mark_gray family with all seven suffixes. "gray" is part of the fixed key.
        /// </summary>
        internal static System.Drawing.Bitmap Mark_gray_128 {
            get {
                return GetResourceBmp("Mark_gray_128");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_16 {
            get {
                return GetResourceBmp("Mark_gray_16");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_20 {
            get {
                return GetResourceBmp("Mark_gray_20");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_24 {
            get {
                return GetResourceBmp("Mark_gray_24");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_32 {
            get {
                return GetResourceBmp("Mark_gray_32");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_48 {
            get {
                return GetResourceBmp("Mark_gray_48");
            }
        }
        
        internal static System.Drawing.Bitmap Mark_gray_64 {
            get {
                return GetResourceBmp("Mark_gray_64");
            }
        }
        
        /// <summary>
        /// Keybook family: suffixes 16, 20, 24, 32, 48, 64 and 128. The 128 property is declared
        /// between 32 and 48, which changes nothing for callers.
        /// </summary>
        internal static System.Drawing.Bitmap Keybook_16 {
            get {
                return GetResourceBmp("Keybook_16");
            }
        }
        
        internal static System.Drawing.Bitmap Keybook_20 {
            get {
                return GetResourceBmp("Keybook_20");
            }
        }
        
        internal static System.Drawing.Bitmap Keybook_24 {
            get {
                return GetResourceBmp("Keybook_24");
            }
        }
        
        internal static System.Drawing.Bitmap Keybook_32 {
            get {
                return GetResourceBmp("Keybook_32");
            }
        }
        
        /// <summary>
        /// Out-of-sequence declaration of the largest Keybook variant. Its position in the class
        /// has no effect on lookup.
        /// </summary>
        internal static System.Drawing.Bitmap Keybook_128 {
            get {
                return GetResourceBmp("Keybook_128");
            }
        }
        
        internal static System.Drawing.Bitmap Keybook_48 {
            get {
                return GetResourceBmp("Keybook_48");
            }
        }
        
        internal static System.Drawing.Bitmap Keybook_64 {
            get {
                return GetResourceBmp("Keybook_64");
            }
        }
        
        /// <summary>
        /// The color_picker family has lower-case keys and all seven suffixes.
        /// </summary>
        internal static System.Drawing.Bitmap color_picker_128 {
            get {
                return GetResourceBmp("color_picker_128");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_16 {
            get {
                return GetResourceBmp("color_picker_16");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_20 {
            get {
                return GetResourceBmp("color_picker_20");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_24 {
            get {
                return GetResourceBmp("color_picker_24");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_32 {
            get {
                return GetResourceBmp("color_picker_32");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_48 {
            get {
                return GetResourceBmp("color_picker_48");
            }
        }
        
        internal static System.Drawing.Bitmap color_picker_64 {
            get {
                return GetResourceBmp("color_picker_64");
            }
        }
        
        /// <summary>
        /// OneDrive family, all seven suffixes, keys equal to names.
        /// </summary>
        internal static System.Drawing.Bitmap OneDrive_128 {
            get {
                return GetResourceBmp("OneDrive_128");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_16 {
            get {
                return GetResourceBmp("OneDrive_16");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_20 {
            get {
                return GetResourceBmp("OneDrive_20");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_24 {
            get {
                return GetResourceBmp("OneDrive_24");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_32 {
            get {
                return GetResourceBmp("OneDrive_32");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_48 {
            get {
                return GetResourceBmp("OneDrive_48");
            }
        }
        
        internal static System.Drawing.Bitmap OneDrive_64 {
            get {
                return GetResourceBmp("OneDrive_64");
            }
        }
        
        /// <summary>
        /// GoogleDrive family, all seven suffixes, keys equal to names.
        /// </summary>
        internal static System.Drawing.Bitmap GoogleDrive_128 {
            get {
                return GetResourceBmp("GoogleDrive_128");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_16 {
            get {
                return GetResourceBmp("GoogleDrive_16");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_20 {
            get {
                return GetResourceBmp("GoogleDrive_20");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_24 {
            get {
                return GetResourceBmp("GoogleDrive_24");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_32 {
            get {
                return GetResourceBmp("GoogleDrive_32");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_48 {
            get {
                return GetResourceBmp("GoogleDrive_48");
            }
        }
        
        internal static System.Drawing.Bitmap GoogleDrive_64 {
            get {
                return GetResourceBmp("GoogleDrive_64");
            }
        }
        
        /// <summary>
        /// NextCloud family: suffixes 128, 16, 20 and 24 are declared. No 32, 48 or 64 property
        /// exists for this name.
        /// </summary>
        internal static System.Drawing.Bitmap NextCloud_128 {
            get {
                return GetResourceBmp("NextCloud_128");
            }
        }
        
        internal static System.Drawing.Bitmap NextCloud_16 {
            get {
                return GetResourceBmp("NextCloud_16");
            }
        }
        
        internal static System.Drawing.Bitmap NextCloud_20 {
            get {
                return GetResourceBmp("NextCloud_20");
            }
        }
        
        /// <summary>
        /// Highest small-suffix NextCloud variant declared. Callers needing a mid-range suffix for
        /// this icon must use 24 or 128.
        /// </summary>
        internal static System.Drawing.Bitmap NextCloud_24 {
            get {
                return GetResourceBmp("NextCloud_24");
            }
        }
    }
}
