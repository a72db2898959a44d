using MailClient.Common.UI.ImageList;
using System.Drawing;
using System.Runtime.Versioning;

namespace MailClient;

/// <summary>
/// Represents multi-resolution image resources for various UI elements.
/// </summary>
public static partial class MultiResImageResources
{
    /// <summary>
    /// Each field caches one icon set and stays null until its property is first read. Only its own
    /// property assigns it, and nothing in this class sets it back to null, so once built it lasts
    /// for the life of the process. ImageList is resolved through the
    /// MailClient.Common.UI.ImageList import; the Windows Forms namespace is not imported in this
    /// file.
    /// </summary>
#if false
    private static ImageList? _down;
    private static ImageList? _encrypt;
    private static ImageList? _flag;
    private static ImageList? _flag_gray;
    private static ImageList? _font;
    private static ImageList? _forward;
    private static ImageList? _hidePast;
    private static ImageList? _importance;
    private static ImageList? _indent;
    private static ImageList? _info;
    private static ImageList? _italic;
    private static ImageList? _justify;
    private static ImageList? _leftAlign;
    private static ImageList? _link;
    private static ImageList? _list;
    private static ImageList? _mail;
    private static ImageList? _marked;
    private static ImageList? _mark;
    private static ImageList? _month;
#endif

    /// <summary>
    /// Gets an ImageList containing various down facing icons.
    /// </summary>
    public static ImageList Down
    {
        // Built on first read only. Later reads skip the block because the field is no longer
        // null, so every caller gets the same ImageList instance. Anything a caller adds to or
        // changes in it is seen by every later caller.
        get
        {
            if (_down == null)
            {
                // The field is set before the images are added. If one of the calls below throws,
                // the field already holds the partly filled list, and later reads return that list
                // without rebuilding it.
                _down = new ImageList();
                // The resource is passed as a delegate, so this line does not read it; when the
                // image is actually loaded is up to AddImage. Each entry carries its ImageListSize
                // tag. In every set here the 128 entry goes in first, ahead of the ascending 16 to
                // 64 entries.
                _down.AddImage(() => Resources_MultiResImages.Down_128, ImageListSize.Size128);
                // Together these give seven sizes per set: 16, 20, 24, 32, 48, 64 and 128. Every
                // property in this class registers those same seven, so a set that keeps to them
                // lines up with the others.
                _down.AddImage(() => Resources_MultiResImages.Down_16, ImageListSize.Size16);
                _down.AddImage(() => Resources_MultiResImages.Down_20, ImageListSize.Size20);
                _down.AddImage(() => Resources_MultiResImages.Down_24, ImageListSize.Size24);
                _down.AddImage(() => Resources_MultiResImages.Down_32, ImageListSize.Size32);
                _down.AddImage(() => Resources_MultiResImages.Down_48, ImageListSize.Size48);
                _down.AddImage(() => Resources_MultiResImages.Down_64, ImageListSize.Size64);
            }
            // Never null here: the block above assigns the field whenever it was null.
            return _down;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various encryption indicator icons.
    /// </summary>
    public static ImageList Encrypt
    {
        // Same pattern as Down, with its own field and resource names. A new set needs a field
        // above, this null check, and the seven AddImage calls.
        get
        {
            if (_encrypt == null)
            {
                _encrypt = new ImageList();
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_128, ImageListSize.Size128);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_16, ImageListSize.Size16);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_20, ImageListSize.Size20);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_24, ImageListSize.Size24);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_32, ImageListSize.Size32);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_48, ImageListSize.Size48);
                _encrypt.AddImage(() => Resources_MultiResImages.Encrypt_64, ImageListSize.Size64);
            }
            return _encrypt;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various flag icons.
    /// </summary>
    public static ImageList Flag
    {
        get
        {
            if (_flag == null)
            {
                _flag = new ImageList();
                _flag.AddImage(() => Resources_MultiResImages.Flag_128, ImageListSize.Size128);
                _flag.AddImage(() => Resources_MultiResImages.Flag_16, ImageListSize.Size16);
                _flag.AddImage(() => Resources_MultiResImages.Flag_20, ImageListSize.Size20);
                _flag.AddImage(() => Resources_MultiResImages.Flag_24, ImageListSize.Size24);
                _flag.AddImage(() => Resources_MultiResImages.Flag_32, ImageListSize.Size32);
                _flag.AddImage(() => Resources_MultiResImages.Flag_48, ImageListSize.Size48);
                _flag.AddImage(() => Resources_MultiResImages.Flag_64, ImageListSize.Size64);
            }
            return _flag;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various gray flag icons.
    /// </summary>
    public static ImageList FlagGray
    {
        // Backed by the Flag_gray_ resources, separate from the Flag set above. Each has its own
        // cached field, so building one does not build the other.
        get
        {
            if (_flag_gray == null)
            {
                _flag_gray = new ImageList();
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_128, ImageListSize.Size128);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_16, ImageListSize.Size16);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_20, ImageListSize.Size20);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_24, ImageListSize.Size24);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_32, ImageListSize.Size32);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_48, ImageListSize.Size48);
                _flag_gray.AddImage(() => Resources_MultiResImages.Flag_gray_64, ImageListSize.Size64);
            }
            return _flag_gray;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various font icons.
    /// </summary>
    public static ImageList Font
    {
        // Inside this class the simple name Font resolves to this property before
        // System.Drawing.Font from the using directive. Code added here that means the drawing
        // type has to qualify it.
        get
        {
            if (_font == null)
            {
                _font = new ImageList();
                _font.AddImage(() => Resources_MultiResImages.Font_128, ImageListSize.Size128);
                _font.AddImage(() => Resources_MultiResImages.Font_16, ImageListSize.Size16);
                _font.AddImage(() => Resources_MultiResImages.Font_20, ImageListSize.Size20);
                _font.AddImage(() => Resources_MultiResImages.Font_24, ImageListSize.Size24);
                _font.AddImage(() => Resources_MultiResImages.Font_32, ImageListSize.Size32);
                _font.AddImage(() => Resources_MultiResImages.Font_48, ImageListSize.Size48);
                _font.AddImage(() => Resources_MultiResImages.Font_64, ImageListSize.Size64);
            }
            return _font;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various forward icons.
    /// </summary>
    public static ImageList Forward
    {
        get
        {
            if (_forward == null)
            {
                _forward = new ImageList();
                _forward.AddImage(() => Resources_MultiResImages.Forward_128, ImageListSize.Size128);
                _forward.AddImage(() => Resources_MultiResImages.Forward_16, ImageListSize.Size16);
                _forward.AddImage(() => Resources_MultiResImages.Forward_20, ImageListSize.Size20);
                _forward.AddImage(() => Resources_MultiResImages.Forward_24, ImageListSize.Size24);
                _forward.AddImage(() => Resources_MultiResImages.Forward_32, ImageListSize.Size32);
                _forward.AddImage(() => Resources_MultiResImages.Forward_48, ImageListSize.Size48);
                _forward.AddImage(() => Resources_MultiResImages.Forward_64, ImageListSize.Size64);
            }
            return _forward;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various hide past icons.
    /// </summary>
    public static ImageList HidePast
    {
        get
        {
            if (_hidePast == null)
            {
                _hidePast = new ImageList();
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_128, ImageListSize.Size128);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_16, ImageListSize.Size16);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_20, ImageListSize.Size20);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_24, ImageListSize.Size24);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_32, ImageListSize.Size32);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_48, ImageListSize.Size48);
                _hidePast.AddImage(() => Resources_MultiResImages.HidePast_64, ImageListSize.Size64);
            }
            return _hidePast;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various importance icons.
    /// </summary>
    public static ImageList Importance
    {
        get
        {
            if (_importance == null)
            {
                _importance = new ImageList();
                _importance.AddImage(() => Resources_MultiResImages.Importance_128, ImageListSize.Size128);
                _importance.AddImage(() => Resources_MultiResImages.Importance_16, ImageListSize.Size16);
                _importance.AddImage(() => Resources_MultiResImages.Importance_20, ImageListSize.Size20);
                _importance.AddImage(() => Resources_MultiResImages.Importance_24, ImageListSize.Size24);
                _importance.AddImage(() => Resources_MultiResImages.Importance_32, ImageListSize.Size32);
                _importance.AddImage(() => Resources_MultiResImages.Importance_48, ImageListSize.Size48);
                _importance.AddImage(() => Resources_MultiResImages.Importance_64, ImageListSize.Size64);
            }
            return _importance;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various indent icons.
    /// </summary>
    public static ImageList Indent
    {
        get
        {
            if (_indent == null)
            {
                _indent = new ImageList();
                _indent.AddImage(() => Resources_MultiResImages.Indent_128, ImageListSize.Size128);
                _indent.AddImage(() => Resources_MultiResImages.Indent_16, ImageListSize.Size16);
                _indent.AddImage(() => Resources_MultiResImages.Indent_20, ImageListSize.Size20);
                _indent.AddImage(() => Resources_MultiResImages.Indent_24, ImageListSize.Size24);
                _indent.AddImage(() => Resources_MultiResImages.Indent_32, ImageListSize.Size32);
                _indent.AddImage(() => Resources_MultiResImages.Indent_48, ImageListSize.Size48);
                _indent.AddImage(() => Resources_MultiResImages.Indent_64, ImageListSize.Size64);
            }
            return _indent;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various information icons.
    /// </summary>
    public static ImageList Info
    {
        get
        {
            if (_info == null)
            {
                _info = new ImageList();
                _info.AddImage(() => Resources_MultiResImages.Info_128, ImageListSize.Size128);
                _info.AddImage(() => Resources_MultiResImages.Info_16, ImageListSize.Size16);
                _info.AddImage(() => Resources_MultiResImages.Info_20, ImageListSize.Size20);
                _info.AddImage(() => Resources_MultiResImages.Info_24, ImageListSize.Size24);
                _info.AddImage(() => Resources_MultiResImages.Info_32, ImageListSize.Size32);
                _info.AddImage(() => Resources_MultiResImages.Info_48, ImageListSize.Size48);
                _info.AddImage(() => Resources_MultiResImages.Info_64, ImageListSize.Size64);
            }
            return _info;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various italic icons.
    /// </summary>
    public static ImageList Italic
    {
        get
        {
            if (_italic == null)
            {
                _italic = new ImageList();
                _italic.AddImage(() => Resources_MultiResImages.Italic_128, ImageListSize.Size128);
                _italic.AddImage(() => Resources_MultiResImages.Italic_16, ImageListSize.Size16);
                _italic.AddImage(() => Resources_MultiResImages.Italic_20, ImageListSize.Size20);
                _italic.AddImage(() => Resources_MultiResImages.Italic_24, ImageListSize.Size24);
                _italic.AddImage(() => Resources_MultiResImages.Italic_32, ImageListSize.Size32);
                _italic.AddImage(() => Resources_MultiResImages.Italic_48, ImageListSize.Size48);
                _italic.AddImage(() => Resources_MultiResImages.Italic_64, ImageListSize.Size64);
            }
            return _italic;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various justify icons.
    /// </summary>
    public static ImageList Justify
    {
        get
        {
            if (_justify == null)
            {
                _justify = new ImageList();
                _justify.AddImage(() => Resources_MultiResImages.Justify_128, ImageListSize.Size128);
                _justify.AddImage(() => Resources_MultiResImages.Justify_16, ImageListSize.Size16);
                _justify.AddImage(() => Resources_MultiResImages.Justify_20, ImageListSize.Size20);
                _justify.AddImage(() => Resources_MultiResImages.Justify_24, ImageListSize.Size24);
                _justify.AddImage(() => Resources_MultiResImages.Justify_32, ImageListSize.Size32);
                _justify.AddImage(() => Resources_MultiResImages.Justify_48, ImageListSize.Size48);
                _justify.AddImage(() => Resources_MultiResImages.Justify_64, ImageListSize.Size64);
            }
            return _justify;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various left align icons.
    /// </summary>
    public static ImageList LeftAlign
    {
        get
        {
            if (_leftAlign == null)
            {
                _leftAlign = new ImageList();
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_128, ImageListSize.Size128);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_16, ImageListSize.Size16);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_20, ImageListSize.Size20);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_24, ImageListSize.Size24);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_32, ImageListSize.Size32);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_48, ImageListSize.Size48);
                _leftAlign.AddImage(() => Resources_MultiResImages.LeftAlign_64, ImageListSize.Size64);
            }
            return _leftAlign;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various link icons.
    /// </summary>
    public static ImageList Link
    {
        get
        {
            if (_link == null)
            {
                _link = new ImageList();
                _link.AddImage(() => Resources_MultiResImages.Link_128, ImageListSize.Size128);
                _link.AddImage(() => Resources_MultiResImages.Link_16, ImageListSize.Size16);
                _link.AddImage(() => Resources_MultiResImages.Link_20, ImageListSize.Size20);
                _link.AddImage(() => Resources_MultiResImages.Link_24, ImageListSize.Size24);
                _link.AddImage(() => Resources_MultiResImages.Link_32, ImageListSize.Size32);
                _link.AddImage(() => Resources_MultiResImages.Link_48, ImageListSize.Size48);
                _link.AddImage(() => Resources_MultiResImages.Link_64, ImageListSize.Size64);
            }
            return _link;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various list icons.
    /// </summary>
    public static ImageList List
    {
        get
        {
            if (_list == null)
            {
                _list = new ImageList();
                _list.AddImage(() => Resources_MultiResImages.List_128, ImageListSize.Size128);
                _list.AddImage(() => Resources_MultiResImages.List_16, ImageListSize.Size16);
                _list.AddImage(() => Resources_MultiResImages.List_20, ImageListSize.Size20);
                _list.AddImage(() => Resources_MultiResImages.List_24, ImageListSize.Size24);
                _list.AddImage(() => Resources_MultiResImages.List_32, ImageListSize.Size32);
                _list.AddImage(() => Resources_MultiResImages.List_48, ImageListSize.Size48);
                _list.AddImage(() => Resources_MultiResImages.List_64, ImageListSize.Size64);
            }
            return _list;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various mail icons.
    /// </summary>
    public static ImageList Mail
    {
        get
        {
            if (_mail == null)
            {
                _mail = new ImageList();
                _mail.AddImage(() => Resources_MultiResImages.Mail_128, ImageListSize.Size128);
                _mail.AddImage(() => Resources_MultiResImages.Mail_16, ImageListSize.Size16);
                _mail.AddImage(() => Resources_MultiResImages.Mail_20, ImageListSize.Size20);
                _mail.AddImage(() => Resources_MultiResImages.Mail_24, ImageListSize.Size24);
                _mail.AddImage(() => Resources_MultiResImages.Mail_32, ImageListSize.Size32);
                _mail.AddImage(() => Resources_MultiResImages.Mail_48, ImageListSize.Size48);
                _mail.AddImage(() => Resources_MultiResImages.Mail_64, ImageListSize.Size64);
            }
            return _mail;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various marked icons.
    /// </summary>
    public static ImageList Marked
    {
        // Marked and Mark are two separate sets, read from the Marked_ and Mark_ resources. Each
        // is cached in its own field.
        get
        {
            if (_marked == null)
            {
                _marked = new ImageList();
                _marked.AddImage(() => Resources_MultiResImages.Marked_128, ImageListSize.Size128);
                _marked.AddImage(() => Resources_MultiResImages.Marked_16, ImageListSize.Size16);
                _marked.AddImage(() => Resources_MultiResImages.Marked_20, ImageListSize.Size20);
                _marked.AddImage(() => Resources_MultiResImages.Marked_24, ImageListSize.Size24);
                _marked.AddImage(() => Resources_MultiResImages.Marked_32, ImageListSize.Size32);
                _marked.AddImage(() => Resources_MultiResImages.Marked_48, ImageListSize.Size48);
                _marked.AddImage(() => Resources_MultiResImages.Marked_64, ImageListSize.Size64);
            }
            return _marked;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various mark icons.
    /// </summary>
    public static ImageList Mark
    {
        get
        {
            if (_mark == null)
            {
                _mark = new ImageList();
                _mark.AddImage(() => Resources_MultiResImages.Mark_128, ImageListSize.Size128);
                _mark.AddImage(() => Resources_MultiResImages.Mark_16, ImageListSize.Size16);
                _mark.AddImage(() => Resources_MultiResImages.Mark_20, ImageListSize.Size20);
                _mark.AddImage(() => Resources_MultiResImages.Mark_24, ImageListSize.Size24);
                _mark.AddImage(() => Resources_MultiResImages.Mark_32, ImageListSize.Size32);
                _mark.AddImage(() => Resources_MultiResImages.Mark_48, ImageListSize.Size48);
                _mark.AddImage(() => Resources_MultiResImages.Mark_64, ImageListSize.Size64);
            }
            return _mark;
        }
    }

    /// <summary>
    /// Gets an ImageList containing various month icons.
    /// </summary>
    public static ImageList Month
    {
        get
        {
            if (_month == null)
            {
                _month = new ImageList();
                // Month follows the same size set as the others; the 128 entry again comes first.
                _month.AddImage(() => Resources_MultiResImages.Month_128, ImageListSize.Size128);
                _month.AddImage(() => Resources_MultiResImages.Month_16, ImageListSize.Size16);
                _month.AddImage(() => Resources_MultiResImages.Month_20, ImageListSize.Size20);
                _month.AddImage(() => Resources_MultiResImages.Month_24, ImageListSize.Size24);
                _month.AddImage(() => Resources_MultiResImages.Month_32, ImageListSize.Size32);
                _month.AddImage(() => Resources_MultiResImages.Month_48, ImageListSize.Size48);
                _month.AddImage(() => Resources_MultiResImages.Month_64, ImageListSize.Size64);
            }
            return _month;
        }
    }
}
