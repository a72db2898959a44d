/*
 * Supplies one cached ImageList for each of a set of action and status pictures, such as moving,
 * printing, read state, forwarding, spellcheck and result marks. Every getter follows the same
 * path: if its static field is null, it creates an ImageList and registers seven delegates, each
 * fetching one resolution of the same picture from Resources_MultiResImages and tagged with an
 * ImageListSize value, then it returns the field. Later reads skip construction and return the
 * object stored the first time, so all callers of a property share one ImageList. The getters
 * neither call nor depend on one another, so they can be read in any order.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient;

public static partial class MultiResImageResources
{
    /// <summary>
    /// Builds the folder-move picture set on first read and keeps it in _moveToFolder. Seven sizes
    /// are registered: the 128-pixel image under ImageListSize.Large, then 16, 20, 24, 32, 48 and
    /// 64 under the matching numbered members.
    /// </summary>
    public static ImageList MoveToFolder
    {
        get
        {
            // This null test is the only guard against rebuilding. The list is built on the first
            // get that finds the field null, and every later get returns that stored object
            // unchanged.
            if (_moveToFolder == null)
            {
                // The field is assigned before any AddImage call. If one of the calls below
                // throws, the field already holds a list with only the images added so far, and
                // later gets return that partial list without trying again.
                _moveToFolder = new ImageList();
                // The largest image does not get a numbered size: MoveToFolder_128 is paired with
                // ImageListSize.Large. The other six pair suffix with member, so MoveToFolder_48
                // goes with Size48.
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_128, ImageListSize.Large);
                // Each argument is a lambda, so the resource property MoveToFolder_16 is not read
                // on this line. It is read only when AddImage or the ImageList invokes the
                // delegate.
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_16, ImageListSize.Size16);
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_20, ImageListSize.Size20);
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_24, ImageListSize.Size24);
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_32, ImageListSize.Size32);
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_48, ImageListSize.Size48);
                _moveToFolder.AddImage(() => Resources_MultiResImages.MoveToFolder_64, ImageListSize.Size64);
            }
            return _moveToFolder;
        }
    }

    /// <summary>
    /// Same lazy pattern for the print picture, cached in _print. After the first get, reading
    /// Print again returns the identical ImageList instance rather than a fresh one.
    /// </summary>
    public static ImageList Print
    {
        get
        {
            if (_print == null)
            {
                _print = new ImageList();
                // Print_128 is tied to Large. A caller asking for a 128-pixel size would have to
                // use Large, because no Size128 member is used here.
                _print.AddImage(() => Resources_MultiResImages.Print_128, ImageListSize.Large);
                _print.AddImage(() => Resources_MultiResImages.Print_16, ImageListSize.Size16);
                _print.AddImage(() => Resources_MultiResImages.Print_20, ImageListSize.Size20);
                _print.AddImage(() => Resources_MultiResImages.Print_24, ImageListSize.Size24);
                _print.AddImage(() => Resources_MultiResImages.Print_32, ImageListSize.Size32);
                _print.AddImage(() => Resources_MultiResImages.Print_48, ImageListSize.Size48);
                _print.AddImage(() => Resources_MultiResImages.Print_64, ImageListSize.Size64);
            }
            return _print;
        }
    }
    
    /// <summary>
    /// Lazily built set for the read-state picture, stored in _read. It is built independently of
    /// Unread below, so reading one does not create the other.
    /// </summary>
    public static ImageList Read
    {
        get
        {
            if (_read == null)
            {
                // The empty list is stored first and then filled by the seven calls that follow,
                // in the order Large, 16, 20, 24, 32, 48, 64.
                _read = new ImageList();
                _read.AddImage(() => Resources_MultiResImages.Read_128, ImageListSize.Large);
                _read.AddImage(() => Resources_MultiResImages.Read_16, ImageListSize.Size16);
                _read.AddImage(() => Resources_MultiResImages.Read_20, ImageListSize.Size20);
                _read.AddImage(() => Resources_MultiResImages.Read_24, ImageListSize.Size24);
                _read.AddImage(() => Resources_MultiResImages.Read_32, ImageListSize.Size32);
                _read.AddImage(() => Resources_MultiResImages.Read_48, ImageListSize.Size48);
                _read.AddImage(() => Resources_MultiResImages.Read_64, ImageListSize.Size64);
            }
            return _read;
        }
    }
    
    /// <summary>
    /// Counterpart of Read for the unread picture, cached in _unread. It follows the same rules:
    /// built on the first get and then returned unchanged.
    /// </summary>
    public static ImageList Unread
    {
        get
        {
            if (_unread == null)
            {
                // The Unread_ resources are added with the same size tags as the Read_ ones, so
                // both sets offer the same seven sizes.
                _unread = new ImageList();
                _unread.AddImage(() => Resources_MultiResImages.Unread_128, ImageListSize.Large);
                _unread.AddImage(() => Resources_MultiResImages.Unread_16, ImageListSize.Size16);
                _unread.AddImage(() => Resources_MultiResImages.Unread_20, ImageListSize.Size20);
                _unread.AddImage(() => Resources_MultiResImages.Unread_24, ImageListSize.Size24);
                _unread.AddImage(() => Resources_MultiResImages.Unread_32, ImageListSize.Size32);
                _unread.AddImage(() => Resources_MultiResImages.Unread_48, ImageListSize.Size48);
                _unread.AddImage(() => Resources_MultiResImages.Unread_64, ImageListSize.Size64);
            }
            return _unread;
        }
    }
    
    /// <summary>
    /// Lazily built picture set for forwarding a message as an attachment, kept in
    /// _forwardAsAttachment. The 128-pixel entry again maps to Large.
    /// </summary>
    public static ImageList ForwardAsAttachment
    {
        get
        {
            if (_forwardAsAttachment == null)
            {
                _forwardAsAttachment = new ImageList();
                // Uses ForwardAsAttachment_128, which is separate from the ForwardAsOriginal_
                // resources used by the next property.
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_128, ImageListSize.Large);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_16, ImageListSize.Size16);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_20, ImageListSize.Size20);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_24, ImageListSize.Size24);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_32, ImageListSize.Size32);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_48, ImageListSize.Size48);
                _forwardAsAttachment.AddImage(() => Resources_MultiResImages.ForwardAsAttachment_64, ImageListSize.Size64);
            }
            return _forwardAsAttachment;
        }
    }

    /// <summary>
    /// Picture set for forwarding in the original form, cached in _forwardAsOriginal and built on
    /// the first get that finds the field null.
    /// </summary>
    public static ImageList ForwardAsOriginal
    {
        get
        {
            if (_forwardAsOriginal == null)
            {
                _forwardAsOriginal = new ImageList();
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_128, ImageListSize.Large);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_16, ImageListSize.Size16);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_20, ImageListSize.Size20);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_24, ImageListSize.Size24);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_32, ImageListSize.Size32);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_48, ImageListSize.Size48);
                _forwardAsOriginal.AddImage(() => Resources_MultiResImages.ForwardAsOriginal_64, ImageListSize.Size64);
            }
            return _forwardAsOriginal;
        }
    }
    
    /// <summary>
    /// Lazily built set for moving to the inbox, stored in _moveToInbox. It is separate from
    /// MoveToFolder, with its own field and its own MoveToInbox_ resources.
    /// </summary>
    public static ImageList MoveToInbox
    {
        get
        {
            if (_moveToInbox == null)
            {
                _moveToInbox = new ImageList();
                // The seven AddImage calls register each resolution under its own size tag, and
                // none of them is repeated.
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_128, ImageListSize.Large);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_16, ImageListSize.Size16);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_20, ImageListSize.Size20);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_24, ImageListSize.Size24);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_32, ImageListSize.Size32);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_48, ImageListSize.Size48);
                _moveToInbox.AddImage(() => Resources_MultiResImages.MoveToInbox_64, ImageListSize.Size64);
            }
            return _moveToInbox;
        }
    }
    
    /// <summary>
    /// Picture set for opening a file, cached in _openFile on first access and returned as the same
    /// object on every later access.
    /// </summary>
    public static ImageList OpenFile
    {
        get
        {
            if (_openFile == null)
            {
                _openFile = new ImageList();
                // The 128-pixel variant goes to Large, and the 16 to 64 variants follow below in
                // ascending order.
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_128, ImageListSize.Large);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_16, ImageListSize.Size16);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_20, ImageListSize.Size20);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_24, ImageListSize.Size24);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_32, ImageListSize.Size32);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_48, ImageListSize.Size48);
                _openFile.AddImage(() => Resources_MultiResImages.OpenFile_64, ImageListSize.Size64);
            }
            return _openFile;
        }
    }
    
    /// <summary>
    /// Failure mark picture set, kept in _failed. Ok, Unknown and Tick below are built the same
    /// way, each with its own field, so any of them can be read first.
    /// </summary>
    public static ImageList Failed
    {
        get
        {
            if (_failed == null)
            {
                _failed = new ImageList();
                // Registers Failed_128 as Large. The smaller Failed_ images follow with their
                // matching numbered tags.
                _failed.AddImage(() => Resources_MultiResImages.Failed_128, ImageListSize.Large);
                _failed.AddImage(() => Resources_MultiResImages.Failed_16, ImageListSize.Size16);
                _failed.AddImage(() => Resources_MultiResImages.Failed_20, ImageListSize.Size20);
                _failed.AddImage(() => Resources_MultiResImages.Failed_24, ImageListSize.Size24);
                _failed.AddImage(() => Resources_MultiResImages.Failed_32, ImageListSize.Size32);
                _failed.AddImage(() => Resources_MultiResImages.Failed_48, ImageListSize.Size48);
                _failed.AddImage(() => Resources_MultiResImages.Failed_64, ImageListSize.Size64);
            }
            return _failed;
        }
    }
    
    /// <summary>
    /// Success mark picture set, cached in _ok. It uses the Ok_ resources and is built
    /// independently of the Tick set defined further down.
    /// </summary>
    public static ImageList Ok
    {
        get
        {
            if (_ok == null)
            {
                _ok = new ImageList();
                // The size mapping is the same as for the other properties: the 128-pixel image is
                // tagged Large and the others carry their own numbered tag.
                _ok.AddImage(() => Resources_MultiResImages.Ok_128, ImageListSize.Large);
                _ok.AddImage(() => Resources_MultiResImages.Ok_16, ImageListSize.Size16);
                _ok.AddImage(() => Resources_MultiResImages.Ok_20, ImageListSize.Size20);
                _ok.AddImage(() => Resources_MultiResImages.Ok_24, ImageListSize.Size24);
                _ok.AddImage(() => Resources_MultiResImages.Ok_32, ImageListSize.Size32);
                _ok.AddImage(() => Resources_MultiResImages.Ok_48, ImageListSize.Size48);
                _ok.AddImage(() => Resources_MultiResImages.Ok_64, ImageListSize.Size64);
            }
            return _ok;
        }
    }
    
    /// <summary>
    /// Picture set for an unknown state, stored in _unknown and created only when this getter first
    /// sees the field as null.
    /// </summary>
    public static ImageList Unknown
    {
        get
        {
            if (_unknown == null)
            {
                _unknown = new ImageList();
                // Unknown_128 becomes the Large entry, and Unknown_16 through Unknown_64 fill the
                // numbered sizes.
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_128, ImageListSize.Large);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_16, ImageListSize.Size16);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_20, ImageListSize.Size20);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_24, ImageListSize.Size24);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_32, ImageListSize.Size32);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_48, ImageListSize.Size48);
                _unknown.AddImage(() => Resources_MultiResImages.Unknown_64, ImageListSize.Size64);
            }
            return _unknown;
        }
    }
    
    /// <summary>
    /// Tick mark picture set, cached in _tick. Its contents come from the Tick_ resources, not from
    /// the Ok_ ones.
    /// </summary>
    public static ImageList Tick
    {
        get
        {
            if (_tick == null)
            {
                _tick = new ImageList();
                // As with every set in this class, the delegate for the largest image is
                // registered first, before the six smaller sizes.
                _tick.AddImage(() => Resources_MultiResImages.Tick_128, ImageListSize.Large);
                _tick.AddImage(() => Resources_MultiResImages.Tick_16, ImageListSize.Size16);
                _tick.AddImage(() => Resources_MultiResImages.Tick_20, ImageListSize.Size20);
                _tick.AddImage(() => Resources_MultiResImages.Tick_24, ImageListSize.Size24);
                _tick.AddImage(() => Resources_MultiResImages.Tick_32, ImageListSize.Size32);
                _tick.AddImage(() => Resources_MultiResImages.Tick_48, ImageListSize.Size48);
                _tick.AddImage(() => Resources_MultiResImages.Tick_64, ImageListSize.Size64);
            }
            return _tick;
        }
    }
    
    /// <summary>
    /// Birthday picture set, lazily built and kept in _birthday. Each get after the first returns
    /// that same ImageList instance.
    /// </summary>
    public static ImageList Birthday
    {
        get
        {
            if (_birthday == null)
            {
                _birthday = new ImageList();
                // Birthday_128 is tagged Large. Every other Birthday_ image is tagged with the
                // number in its own suffix.
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_128, ImageListSize.Large);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_16, ImageListSize.Size16);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_20, ImageListSize.Size20);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_24, ImageListSize.Size24);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_32, ImageListSize.Size32);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_48, ImageListSize.Size48);
                _birthday.AddImage(() => Resources_MultiResImages.Birthday_64, ImageListSize.Size64);
            }
            return _birthday;
        }
    }
    
    /// <summary>
    /// The public name is FormTouch, but the field is _form_touch and the resources are
    /// Form_touch_. Renaming one of these does not rename the others.
    /// </summary>
    public static ImageList FormTouch
    {
        get
        {
            if (_form_touch == null)
            {
                _form_touch = new ImageList();
                // Registers Form_touch_128 under Large. The six calls below cover sizes 16 through
                // 64 with the same prefix.
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_128, ImageListSize.Large);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_16, ImageListSize.Size16);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_20, ImageListSize.Size20);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_24, ImageListSize.Size24);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_32, ImageListSize.Size32);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_48, ImageListSize.Size48);
                _form_touch.AddImage(() => Resources_MultiResImages.Form_touch_64, ImageListSize.Size64);
            }
            return _form_touch;
        }
    }
    
    /// <summary>
    /// Spellcheck picture set, cached in _spellcheck. It is separate from SpellcheckAddItem and
    /// SpellcheckIgnore, which each keep their own field.
    /// </summary>
    public static ImageList Spellcheck
    {
        get
        {
            if (_spellcheck == null)
            {
                _spellcheck = new ImageList();
                // Spellcheck_128 maps to Large. The numbered sizes follow with the same
                // Spellcheck_ prefix.
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_128, ImageListSize.Large);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_16, ImageListSize.Size16);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_20, ImageListSize.Size20);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_24, ImageListSize.Size24);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_32, ImageListSize.Size32);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_48, ImageListSize.Size48);
                _spellcheck.AddImage(() => Resources_MultiResImages.Spellcheck_64, ImageListSize.Size64);
            }
            return _spellcheck;
        }
    }
    
    /// <summary>
    /// Picture set for the spellcheck add-item action, stored in _spellcheckAddItem and built on
    /// the first get that finds the field null.
    /// </summary>
    public static ImageList SpellcheckAddItem
    {
        get
        {
            if (_spellcheckAddItem == null)
            {
                _spellcheckAddItem = new ImageList();
                // The SpellcheckAddItem_ resources are registered with the same seven size tags as
                // the base Spellcheck set.
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_128, ImageListSize.Large);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_16, ImageListSize.Size16);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_20, ImageListSize.Size20);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_24, ImageListSize.Size24);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_32, ImageListSize.Size32);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_48, ImageListSize.Size48);
                _spellcheckAddItem.AddImage(() => Resources_MultiResImages.SpellcheckAddItem_64, ImageListSize.Size64);
            }
            return _spellcheckAddItem;
        }
    }
    
    /// <summary>
    /// Picture set for the spellcheck ignore action, cached in _spellcheckIgnore. Like every other
    /// getter here, it builds the set once and then returns the stored list.
    /// </summary>
    public static ImageList SpellcheckIgnore
    {
        get
        {
            if (_spellcheckIgnore == null)
            {
                _spellcheckIgnore = new ImageList();
                // SpellcheckIgnore_128 becomes the Large entry. The following calls add the 16,
                // 20, 24, 32, 48 and 64 pixel images in that order.
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_128, ImageListSize.Large);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_16, ImageListSize.Size16);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_20, ImageListSize.Size20);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_24, ImageListSize.Size24);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_32, ImageListSize.Size32);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_48, ImageListSize.Size48);
                _spellcheckIgnore.AddImage(() => Resources_MultiResImages.SpellcheckIgnore_64, ImageListSize.Size64);
            }
            return _spellcheckIgnore;
        }
    }
}
