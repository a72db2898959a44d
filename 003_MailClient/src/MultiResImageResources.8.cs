/*
 * Exposes seventeen static ImageList properties, each built the first time it is read and then
 * handed back from its own static backing field on every later read. Each getter creates an
 * ImageList and registers seven delegates, one per ImageListSize value, and each delegate returns
 * one pixel-size variant of an icon from Resources_MultiResImages. The numeric suffix on every
 * resource member matches its slot the same way throughout: 16 Small, 20 Smaller, 24 Standard, 32
 * Medium, 48 Large, 64 Larger, 128 Extended. Because the field keeps the list after the first
 * read, every caller of a given property receives the same shared instance.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient;

/// <summary>
/// Provides static properties that return <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages class.
/// </summary>
public static partial class MultiResImageResources
{
    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.SpellcheckIgnoreAll class.
    /// </summary>
    public static ImageList SpellcheckIgnoreAll
    {
        // Once the list exists, this getter does nothing but a null test and a return, so repeated
        // reads are cheap and always yield the identical object.
        get
        {
            // A null field means this property has not been read yet. Example: the first read
            // finds null, builds and stores the list, and returns it; the second read finds the
            // stored reference, skips this block and returns that same reference.
            if (_spellcheckIgnoreAll is null)
            {
                // The new list is stored in the field before any image is added, so the field
                // already refers to it while the seven AddImage calls below run.
                _spellcheckIgnoreAll = new ImageList();
                // Each lambda is passed as a delegate rather than as an image, so the resource
                // property is not read here; it is read only when ImageList invokes the delegate.
                // This one pairs the 128-pixel variant with Extended.
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_128, ImageListSize.Extended);
                // 16-pixel variant into the Small slot.
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_16, ImageListSize.Small);
                // 20-pixel variant into Smaller; the slot names are paired with these numbers as
                // written, whatever their wording suggests.
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_20, ImageListSize.Smaller);
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_24, ImageListSize.Standard);
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_32, ImageListSize.Medium);
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_48, ImageListSize.Large);
                // Last of the seven registrations, 64 pixels into Larger, which completes one
                // entry for every size slot this class uses.
                _spellcheckIgnoreAll.AddImage(() => Resources_MultiResImages.SpellcheckIgnoreAll_64, ImageListSize.Larger);
            }
            // Returns the cached list; since callers share it, a change one caller makes to the
            // list is visible to every other reader of this property.
            return _spellcheckIgnoreAll;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.SpellcheckReplace class.
    /// </summary>
    public static ImageList SpellcheckReplace
    {
        // Same build-once pattern, keyed on its own field, so reading SpellcheckReplace never
        // builds or touches any other property's list.
        get
        {
            // Only the first read reaches the block below; after that the stored list
            // short-circuits it.
            if (_spellcheckReplace is null)
            {
                _spellcheckReplace = new ImageList();
                // Registration starts with 128 into Extended, then runs upward from 16; each call
                // pairs exactly one pixel size with one slot.
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_128, ImageListSize.Extended);
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_16, ImageListSize.Small);
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_20, ImageListSize.Smaller);
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_24, ImageListSize.Standard);
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_32, ImageListSize.Medium);
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_48, ImageListSize.Large);
                // 64 into Larger finishes the seven-entry set for this icon.
                _spellcheckReplace.AddImage(() => Resources_MultiResImages.SpellcheckReplace_64, ImageListSize.Larger);
            }
            // Hands back the single shared SpellcheckReplace list.
            return _spellcheckReplace;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.SpellcheckReplaceAll class.
    /// </summary>
    public static ImageList SpellcheckReplaceAll
    {
        get
        {
            // Null only before the first read of SpellcheckReplaceAll; this field is separate from
            // the SpellcheckReplace one even though the names overlap.
            if (_spellcheckReplaceAll is null)
            {
                _spellcheckReplaceAll = new ImageList();
                // Same size-to-slot mapping as above: 128 Extended, then 16, 20, 24, 32, 48 and 64
                // into Small, Smaller, Standard, Medium, Large and Larger.
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_128, ImageListSize.Extended);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_16, ImageListSize.Small);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_20, ImageListSize.Smaller);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_24, ImageListSize.Standard);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_32, ImageListSize.Medium);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_48, ImageListSize.Large);
                _spellcheckReplaceAll.AddImage(() => Resources_MultiResImages.SpellcheckReplaceAll_64, ImageListSize.Larger);
            }
            // Later reads return this stored instance without re-adding images.
            return _spellcheckReplaceAll;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.MessageFormat class.
    /// </summary>
    public static ImageList MessageFormat
    {
        get
        {
            // First read of MessageFormat builds its list; every later read skips straight to the
            // return.
            if (_messageFormat is null)
            {
                _messageFormat = new ImageList();
                // Unlike the neighbouring properties, this one registers 16 and 32 first and 128
                // third; the pairs themselves (16 Small, 32 Medium) match the mapping used
                // everywhere else.
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_16, ImageListSize.Small);
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_32, ImageListSize.Medium);
                // 128 into Extended, reached third here rather than first.
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_128, ImageListSize.Extended);
                // Remaining sizes follow in ascending order: 20 Smaller, 24 Standard, 48 Large, 64
                // Larger.
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_20, ImageListSize.Smaller);
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_24, ImageListSize.Standard);
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_48, ImageListSize.Large);
                _messageFormat.AddImage(() => Resources_MultiResImages.MessageFormat_64, ImageListSize.Larger);
            }
            // Returns the shared MessageFormat list.
            return _messageFormat;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.Style class.
    /// </summary>
    public static ImageList Style
    {
        get
        {
            // The null test guards a one-time build; the field keeps the result afterwards.
            if (_style is null)
            {
                _style = new ImageList();
                // Delegate defers reading the 128-pixel Style resource until ImageList calls it.
                _style.AddImage(() => Resources_MultiResImages.Style_128, ImageListSize.Extended);
                _style.AddImage(() => Resources_MultiResImages.Style_16, ImageListSize.Small);
                _style.AddImage(() => Resources_MultiResImages.Style_20, ImageListSize.Smaller);
                _style.AddImage(() => Resources_MultiResImages.Style_24, ImageListSize.Standard);
                _style.AddImage(() => Resources_MultiResImages.Style_32, ImageListSize.Medium);
                _style.AddImage(() => Resources_MultiResImages.Style_48, ImageListSize.Large);
                // Final registration for Style, 64 into Larger.
                _style.AddImage(() => Resources_MultiResImages.Style_64, ImageListSize.Larger);
            }
            // Same instance on every read after the first.
            return _style;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.Password class.
    /// </summary>
    public static ImageList Password
    {
        get
        {
            // Null only until the first read of Password.
            if (_password is null)
            {
                _password = new ImageList();
                // Seven registrations follow in the usual order, one per slot, each returning a
                // different pixel-size Password resource.
                _password.AddImage(() => Resources_MultiResImages.Password_128, ImageListSize.Extended);
                _password.AddImage(() => Resources_MultiResImages.Password_16, ImageListSize.Small);
                _password.AddImage(() => Resources_MultiResImages.Password_20, ImageListSize.Smaller);
                _password.AddImage(() => Resources_MultiResImages.Password_24, ImageListSize.Standard);
                _password.AddImage(() => Resources_MultiResImages.Password_32, ImageListSize.Medium);
                _password.AddImage(() => Resources_MultiResImages.Password_48, ImageListSize.Large);
                _password.AddImage(() => Resources_MultiResImages.Password_64, ImageListSize.Larger);
            }
            // Callers share this one Password list.
            return _password;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_circle class.
    /// </summary>
    public static ImageList ListCircle
    {
        // The property is named ListCircle, while its field and resource members keep the
        // underscore form List_circle.
        get
        {
            // First read builds; later reads reuse the stored list.
            if (_list_circle is null)
            {
                _list_circle = new ImageList();
                // 128 into Extended leads, then 16 through 64 fill Small through Larger in the
                // shared mapping.
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_128, ImageListSize.Extended);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_16, ImageListSize.Small);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_20, ImageListSize.Smaller);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_24, ImageListSize.Standard);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_32, ImageListSize.Medium);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_48, ImageListSize.Large);
                _list_circle.AddImage(() => Resources_MultiResImages.List_circle_64, ImageListSize.Larger);
            }
            // Returns the cached ListCircle list.
            return _list_circle;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_disc class.
    /// </summary>
    public static ImageList ListDisc
    {
        get
        {
            // Independent field for ListDisc; building it has no effect on the other List
            // properties.
            if (_list_disc is null)
            {
                _list_disc = new ImageList();
                // Each List_disc delegate returns the variant whose suffix matches the slot given
                // with it.
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_128, ImageListSize.Extended);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_16, ImageListSize.Small);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_20, ImageListSize.Smaller);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_24, ImageListSize.Standard);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_32, ImageListSize.Medium);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_48, ImageListSize.Large);
                _list_disc.AddImage(() => Resources_MultiResImages.List_disc_64, ImageListSize.Larger);
            }
            // Shared ListDisc instance.
            return _list_disc;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_square class.
    /// </summary>
    public static ImageList ListSquare
    {
        get
        {
            // Build-once check for ListSquare.
            if (_list_square is null)
            {
                _list_square = new ImageList();
                // Same seven size slots, filled from the List_square resources.
                _list_square.AddImage(() => Resources_MultiResImages.List_square_128, ImageListSize.Extended);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_16, ImageListSize.Small);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_20, ImageListSize.Smaller);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_24, ImageListSize.Standard);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_32, ImageListSize.Medium);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_48, ImageListSize.Large);
                _list_square.AddImage(() => Resources_MultiResImages.List_square_64, ImageListSize.Larger);
            }
            // Every read after the first returns this same reference.
            return _list_square;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_decimal class.
    /// </summary>
    public static ImageList ListDecimal
    {
        get
        {
            // Null before the first read of ListDecimal.
            if (_list_decimal is null)
            {
                _list_decimal = new ImageList();
                // 128 into Extended first, then the six smaller sizes in ascending order.
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_128, ImageListSize.Extended);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_16, ImageListSize.Small);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_20, ImageListSize.Smaller);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_24, ImageListSize.Standard);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_32, ImageListSize.Medium);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_48, ImageListSize.Large);
                _list_decimal.AddImage(() => Resources_MultiResImages.List_decimal_64, ImageListSize.Larger);
            }
            // Returns the stored ListDecimal list.
            return _list_decimal;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_lowerlatin class.
    /// </summary>
    public static ImageList ListLowerlatin
    {
        get
        {
            // Field keeps the underscore form List_lowerlatin; the property name ListLowerlatin
            // drops it.
            if (_list_lowerlatin is null)
            {
                _list_lowerlatin = new ImageList();
                // Lowercase Latin list icon, seven variants, one per slot.
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_128, ImageListSize.Extended);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_16, ImageListSize.Small);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_20, ImageListSize.Smaller);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_24, ImageListSize.Standard);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_32, ImageListSize.Medium);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_48, ImageListSize.Large);
                _list_lowerlatin.AddImage(() => Resources_MultiResImages.List_lowerlatin_64, ImageListSize.Larger);
            }
            // Shared instance for ListLowerlatin.
            return _list_lowerlatin;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_lowerroman class.
    /// </summary>
    public static ImageList ListLowerroman
    {
        get
        {
            // Build-once guard for ListLowerroman.
            if (_list_lowerroman is null)
            {
                _list_lowerroman = new ImageList();
                // Registrations mirror the other List properties, drawing on List_lowerroman
                // resources.
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_128, ImageListSize.Extended);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_16, ImageListSize.Small);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_20, ImageListSize.Smaller);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_24, ImageListSize.Standard);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_32, ImageListSize.Medium);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_48, ImageListSize.Large);
                _list_lowerroman.AddImage(() => Resources_MultiResImages.List_lowerroman_64, ImageListSize.Larger);
            }
            // Returns the cached ListLowerroman list.
            return _list_lowerroman;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_upperlatin class.
    /// </summary>
    public static ImageList ListUpperlatin
    {
        get
        {
            // Only the first read of ListUpperlatin builds its list.
            if (_list_upperlatin is null)
            {
                _list_upperlatin = new ImageList();
                // Each call pairs one List_upperlatin size with its matching slot, starting from
                // 128 Extended.
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_128, ImageListSize.Extended);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_16, ImageListSize.Small);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_20, ImageListSize.Smaller);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_24, ImageListSize.Standard);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_32, ImageListSize.Medium);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_48, ImageListSize.Large);
                _list_upperlatin.AddImage(() => Resources_MultiResImages.List_upperlatin_64, ImageListSize.Larger);
            }
            // Same reference on every later read.
            return _list_upperlatin;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.List_upperroman class.
    /// </summary>
    public static ImageList ListUpperroman
    {
        get
        {
            // Null check for ListUpperroman's one-time build.
            if (_list_upperroman is null)
            {
                _list_upperroman = new ImageList();
                // Seven upper Roman variants, one per size slot.
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_128, ImageListSize.Extended);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_16, ImageListSize.Small);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_20, ImageListSize.Smaller);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_24, ImageListSize.Standard);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_32, ImageListSize.Medium);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_48, ImageListSize.Large);
                _list_upperroman.AddImage(() => Resources_MultiResImages.List_upperroman_64, ImageListSize.Larger);
            }
            // Returns the stored ListUpperroman list.
            return _list_upperroman;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.Left_to_right class.
    /// </summary>
    public static ImageList LeftToRight
    {
        get
        {
            // LeftToRight and RightToLeft each keep their own field, so building one leaves the
            // other null until it is read.
            if (_left_to_right is null)
            {
                _left_to_right = new ImageList();
                // Left_to_right resources fill the seven slots in the shared mapping.
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_128, ImageListSize.Extended);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_16, ImageListSize.Small);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_20, ImageListSize.Smaller);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_24, ImageListSize.Standard);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_32, ImageListSize.Medium);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_48, ImageListSize.Large);
                _left_to_right.AddImage(() => Resources_MultiResImages.Left_to_right_64, ImageListSize.Larger);
            }
            // Shared LeftToRight instance.
            return _left_to_right;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.Right_to_left class.
    /// </summary>
    public static ImageList RightToLeft
    {
        get
        {
            // First read of RightToLeft builds; later reads reuse.
            if (_right_to_left is null)
            {
                _right_to_left = new ImageList();
                // Right_to_left variants registered in the same order as Left_to_right above.
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_128, ImageListSize.Extended);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_16, ImageListSize.Small);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_20, ImageListSize.Smaller);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_24, ImageListSize.Standard);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_32, ImageListSize.Medium);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_48, ImageListSize.Large);
                _right_to_left.AddImage(() => Resources_MultiResImages.Right_to_left_64, ImageListSize.Larger);
            }
            // Returns the cached RightToLeft list.
            return _right_to_left;
        }
    }

    /// <summary>
    /// Gets a <see cref="ImageList"/> whose images are instances of the MailClient.Resources.MultiResImages.Folder class.
    /// </summary>
    public static ImageList Folder
    {
        get
        {
            // Null only before the first read of Folder.
            if (_folder is null)
            {
                _folder = new ImageList();
                // Resource members here begin with a lowercase folder_ prefix, unlike the
                // property's own capitalisation; the size suffixes and slots follow the same
                // mapping as elsewhere.
                _folder.AddImage(() => Resources_MultiResImages.folder_128, ImageListSize.Extended);
                _folder.AddImage(() => Resources_MultiResImages.folder_16, ImageListSize.Small);
                _folder.AddImage(() => Resources_MultiResImages.folder_20, ImageListSize.Smaller);
                _folder.AddImage(() => Resources_MultiResImages.folder_24, ImageListSize.Standard);
                _folder.AddImage(() => Resources_MultiResImages.folder_32, ImageListSize.Medium);
                _folder.AddImage(() => Resources_MultiResImages.folder_48, ImageListSize.Large);
                // 64 into Larger completes the Folder set.
                _folder.AddImage(() => Resources_MultiResImages.folder_64, ImageListSize.Larger);
            }
            // Returns the single shared Folder list.
            return _folder;
        }
    }

}
