using MailClient.Common.UI.ImageList;
using Drawing = System.Drawing;

namespace MailClient
{
    /// <summary>
    /// Static class acts as container for ImageList instances that contains resources of Image Type.
    /// </summary>
    public static partial class MultiResImageResources
    {
#if false
        private static MailClient.Common.UI.ImageList.ImageList _fileTransfer;
#endif
        /// <summary>
        /// Lazily built list for the file transfer icon. The backing field stays null until the
        /// first read of this property. Every later read returns that same instance, so all callers
        /// share one list and one set of registered images.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList FileTransfer
        {
            get
            {
                if(_fileTransfer == null)
                {
                    // The field is assigned before the images are registered. Each getter fills
                    // only the list it has just created, so no list is filled twice.
                    _fileTransfer = new MailClient.Common.UI.ImageList.ImageList();

                    // Each size is registered as a lambda rather than as an image. Reading a
                    // resource property is deferred until AddImage's owner invokes the delegate.
                    // Registering all seven sizes therefore does not load any bitmap, and a size
                    // that is never requested is never read from the resources.
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_128, ImageListSize.XtraLarge);
                    // The pixel suffix of each resource pairs with one ImageListSize key: 16 is
                    // Small, 20 is UIDefault, 24 is MediumSmall, 32 is Medium, 48 is MediumLarge,
                    // 64 is Large and 128 is XtraLarge. A control asking for Medium gets the 32
                    // pixel bitmap, for example. This mapping is repeated for every icon in this
                    // class, so a new size must be added to every getter to stay uniform.
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_16, ImageListSize.Small);
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_20, ImageListSize.UIDefault);
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_24, ImageListSize.MediumSmall);
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_32, ImageListSize.Medium);
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_48, ImageListSize.MediumLarge);
                    _fileTransfer.AddImage(()=> Resources_MultiResImages.FileTransfer_64, ImageListSize.Large);
                }

                // Callers receive the shared list itself, not a copy. Anything done to it through
                // this reference is seen by every other user of FileTransfer.
                return _fileTransfer;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _forward_small;
#endif
        /// <summary>
        /// Forward icon list, loaded on first read and cached in _forward_small. The registration
        /// follows the same seven-size pattern as FileTransfer.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList ForwardSmall
        {
            get
            {
                if(_forward_small == null)
                {
                    _forward_small = new MailClient.Common.UI.ImageList.ImageList();

                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_128, ImageListSize.XtraLarge);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_16, ImageListSize.Small);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_20, ImageListSize.UIDefault);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_24, ImageListSize.MediumSmall);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_32, ImageListSize.Medium);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_48, ImageListSize.MediumLarge);
                    _forward_small.AddImage(()=> Resources_MultiResImages.Forward_small_64, ImageListSize.Large);
                }

                return _forward_small;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _reply_small;
#endif
        /// <summary>
        /// Reply icon list, loaded on first read and cached in _reply_small. The seven sizes run
        /// from 16 to 128 pixels, keyed as in FileTransfer.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList ReplySmall
        {
            get
            {
                if(_reply_small == null)
                {
                    _reply_small = new MailClient.Common.UI.ImageList.ImageList();

                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_128, ImageListSize.XtraLarge);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_16, ImageListSize.Small);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_20, ImageListSize.UIDefault);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_24, ImageListSize.MediumSmall);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_32, ImageListSize.Medium);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_48, ImageListSize.MediumLarge);
                    _reply_small.AddImage(()=> Resources_MultiResImages.Reply_small_64, ImageListSize.Large);
                }

                return _reply_small;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _arrows_Both_Small;
#endif
        /// <summary>
        /// Icon list backed by the Arrows_Both_Small resources. It is created once on first access
        /// and returned unchanged afterwards.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList ArrowsBothSmall
        {
            get
            {
                if(_arrows_Both_Small == null)
                {
                    _arrows_Both_Small = new MailClient.Common.UI.ImageList.ImageList();

                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_128, ImageListSize.XtraLarge);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_16, ImageListSize.Small);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_20, ImageListSize.UIDefault);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_24, ImageListSize.MediumSmall);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_32, ImageListSize.Medium);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_48, ImageListSize.MediumLarge);
                    _arrows_Both_Small.AddImage(()=> Resources_MultiResImages.Arrows_Both_Small_64, ImageListSize.Large);
                }

                return _arrows_Both_Small;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _datafiles;
#endif
        /// <summary>
        /// Datafiles icon list. It is built lazily and cached for the lifetime of the process,
        /// because nothing in this class resets the field to null.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Datafiles
        {
            get
            {
                if(_datafiles == null)
                {
                    _datafiles = new MailClient.Common.UI.ImageList.ImageList();

                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_128, ImageListSize.XtraLarge);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_16, ImageListSize.Small);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_20, ImageListSize.UIDefault);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_24, ImageListSize.MediumSmall);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_32, ImageListSize.Medium);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_48, ImageListSize.MediumLarge);
                    _datafiles.AddImage(()=> Resources_MultiResImages.Datafiles_64, ImageListSize.Large);
                }

                return _datafiles;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _mount;
#endif
        /// <summary>
        /// Mount icon list. It is cached after the first read, with each of the seven sizes bound
        /// to its resource through a deferred lambda.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Mount
        {
            get
            {
                if(_mount == null)
                {
                    _mount = new MailClient.Common.UI.ImageList.ImageList();

                    _mount.AddImage(()=> Resources_MultiResImages.Mount_128, ImageListSize.XtraLarge);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_16, ImageListSize.Small);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_20, ImageListSize.UIDefault);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_24, ImageListSize.MediumSmall);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_32, ImageListSize.Medium);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_48, ImageListSize.MediumLarge);
                    _mount.AddImage(()=> Resources_MultiResImages.Mount_64, ImageListSize.Large);
                }

                return _mount;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _unmount;
#endif
        /// <summary>
        /// Unmount icon list. The lazy, cached construction and the size mapping are the same as
        /// for Mount.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Unmount
        {
            get
            {
                if(_unmount == null)
                {
                    _unmount = new MailClient.Common.UI.ImageList.ImageList();

                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_128, ImageListSize.XtraLarge);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_16, ImageListSize.Small);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_20, ImageListSize.UIDefault);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_24, ImageListSize.MediumSmall);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_32, ImageListSize.Medium);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_48, ImageListSize.MediumLarge);
                    _unmount.AddImage(()=> Resources_MultiResImages.Unmount_64, ImageListSize.Large);
                }

                return _unmount;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _unarchive;
#endif
        /// <summary>
        /// Unarchive icon list. It is built on first access and shared by all callers thereafter.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Unarchive
        {
            get
            {
                if(_unarchive == null)
                {
                    _unarchive = new MailClient.Common.UI.ImageList.ImageList();

                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_128, ImageListSize.XtraLarge);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_16, ImageListSize.Small);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_20, ImageListSize.UIDefault);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_24, ImageListSize.MediumSmall);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_32, ImageListSize.Medium);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_48, ImageListSize.MediumLarge);
                    _unarchive.AddImage(()=> Resources_MultiResImages.Unarchive_64, ImageListSize.Large);
                }

                return _unarchive;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _tag_outline_small;
#endif
        /// <summary>
        /// Outlined small tag icon list. It is kept separate from TagSmall and Tag because each
        /// reads its own resource set, and each has its own cache field.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList TagOutlineSmall
        {
            get
            {
                if(_tag_outline_small == null)
                {
                    _tag_outline_small = new MailClient.Common.UI.ImageList.ImageList();

                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_128, ImageListSize.XtraLarge);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_16, ImageListSize.Small);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_20, ImageListSize.UIDefault);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_24, ImageListSize.MediumSmall);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_32, ImageListSize.Medium);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_48, ImageListSize.MediumLarge);
                    _tag_outline_small.AddImage(()=> Resources_MultiResImages.Tag_outline_small_64, ImageListSize.Large);
                }

                return _tag_outline_small;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _tag_small;
#endif
        /// <summary>
        /// Small tag icon list. It has its own backing field, so building it does not build Tag or
        /// TagOutlineSmall.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList TagSmall
        {
            get
            {
                if(_tag_small == null)
                {
                    _tag_small = new MailClient.Common.UI.ImageList.ImageList();

                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_128, ImageListSize.XtraLarge);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_16, ImageListSize.Small);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_20, ImageListSize.UIDefault);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_24, ImageListSize.MediumSmall);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_32, ImageListSize.Medium);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_48, ImageListSize.MediumLarge);
                    _tag_small.AddImage(()=> Resources_MultiResImages.Tag_small_64, ImageListSize.Large);
                }

                return _tag_small;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _tag;
#endif
        /// <summary>
        /// Tag icon list, cached in _tag. The member name Tag belongs to this static class only and
        /// refers to nothing else.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Tag
        {
            get
            {
                if(_tag == null)
                {
                    _tag = new MailClient.Common.UI.ImageList.ImageList();

                    _tag.AddImage(()=> Resources_MultiResImages.Tag_128, ImageListSize.XtraLarge);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_16, ImageListSize.Small);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_20, ImageListSize.UIDefault);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_24, ImageListSize.MediumSmall);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_32, ImageListSize.Medium);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_48, ImageListSize.MediumLarge);
                    _tag.AddImage(()=> Resources_MultiResImages.Tag_64, ImageListSize.Large);
                }

                return _tag;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _terms_of_use;
#endif
        /// <summary>
        /// Terms of use icon list. Its resource names are lower case, as they appear in
        /// Resources_MultiResImages, so the resource property names must match that casing exactly.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList TermsOfUse
        {
            get
            {
                if(_terms_of_use == null)
                {
                    _terms_of_use = new MailClient.Common.UI.ImageList.ImageList();

                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_128, ImageListSize.XtraLarge);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_16, ImageListSize.Small);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_20, ImageListSize.UIDefault);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_24, ImageListSize.MediumSmall);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_32, ImageListSize.Medium);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_48, ImageListSize.MediumLarge);
                    _terms_of_use.AddImage(()=> Resources_MultiResImages.terms_of_use_64, ImageListSize.Large);
                }

                return _terms_of_use;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _about;
#endif
        /// <summary>
        /// About icon list. As with TermsOfUse, it reads lower-case resource names, and it is built
        /// once on first read.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList About
        {
            get
            {
                if(_about == null)
                {
                    _about = new MailClient.Common.UI.ImageList.ImageList();

                    _about.AddImage(()=> Resources_MultiResImages.about_128, ImageListSize.XtraLarge);
                    _about.AddImage(()=> Resources_MultiResImages.about_16, ImageListSize.Small);
                    _about.AddImage(()=> Resources_MultiResImages.about_20, ImageListSize.UIDefault);
                    _about.AddImage(()=> Resources_MultiResImages.about_24, ImageListSize.MediumSmall);
                    _about.AddImage(()=> Resources_MultiResImages.about_32, ImageListSize.Medium);
                    _about.AddImage(()=> Resources_MultiResImages.about_48, ImageListSize.MediumLarge);
                    _about.AddImage(()=> Resources_MultiResImages.about_64, ImageListSize.Large);
                }

                return _about;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _quickLook;
#endif
        /// <summary>
        /// Quick look icon list. It is built lazily and cached like the others, with seven sizes
        /// from 16 to 128 pixels.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList QuickLook
        {
            get
            {
                if(_quickLook == null)
                {
                    _quickLook = new MailClient.Common.UI.ImageList.ImageList();

                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_128, ImageListSize.XtraLarge);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_16, ImageListSize.Small);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_20, ImageListSize.UIDefault);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_24, ImageListSize.MediumSmall);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_32, ImageListSize.Medium);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_48, ImageListSize.MediumLarge);
                    _quickLook.AddImage(()=> Resources_MultiResImages.QuickLook_64, ImageListSize.Large);
                }

                return _quickLook;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _variable;
#endif
        /// <summary>
        /// Icon list backed by the Variable resources. It is created on first access and reused
        /// thereafter.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Variable
        {
            get
            {
                if(_variable == null)
                {
                    _variable = new MailClient.Common.UI.ImageList.ImageList();

                    _variable.AddImage(()=> Resources_MultiResImages.Variable_128, ImageListSize.XtraLarge);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_16, ImageListSize.Small);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_20, ImageListSize.UIDefault);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_24, ImageListSize.MediumSmall);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_32, ImageListSize.Medium);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_48, ImageListSize.MediumLarge);
                    _variable.AddImage(()=> Resources_MultiResImages.Variable_64, ImageListSize.Large);
                }

                return _variable;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _placeholder;
#endif
        /// <summary>
        /// Placeholder icon list. It is loaded lazily and cached in _placeholder.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList Placeholder
        {
            get
            {
                if(_placeholder == null)
                {
                    _placeholder = new MailClient.Common.UI.ImageList.ImageList();

                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_128, ImageListSize.XtraLarge);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_16, ImageListSize.Small);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_20, ImageListSize.UIDefault);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_24, ImageListSize.MediumSmall);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_32, ImageListSize.Medium);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_48, ImageListSize.MediumLarge);
                    _placeholder.AddImage(()=> Resources_MultiResImages.Placeholder_64, ImageListSize.Large);
                }

                return _placeholder;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _stopOutlined;
#endif
        /// <summary>
        /// Outlined stop icon list. It is built once on first read, with each size bound to its
        /// resource through a deferred lambda.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList StopOutlined
        {
            get
            {
                if(_stopOutlined == null)
                {
                    _stopOutlined = new MailClient.Common.UI.ImageList.ImageList();

                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_128, ImageListSize.XtraLarge);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_16, ImageListSize.Small);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_20, ImageListSize.UIDefault);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_24, ImageListSize.MediumSmall);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_32, ImageListSize.Medium);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_48, ImageListSize.MediumLarge);
                    _stopOutlined.AddImage(()=> Resources_MultiResImages.StopOutlined_64, ImageListSize.Large);
                }

                return _stopOutlined;
            }
        }

#if false
        private static MailClient.Common.UI.ImageList.ImageList _merge_Cells;
#endif
        /// <summary>
        /// Merge cells icon list. It registers the same seven ImageListSize keys as every other
        /// getter. Here the Medium, 32 pixel, entry is added after Large rather than between
        /// MediumSmall and MediumLarge.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList MergeCells
        {
            get
            {
                if(_merge_Cells == null)
                {
                    _merge_Cells = new MailClient.Common.UI.ImageList.ImageList();

                    // Each AddImage call pairs a resource with an explicit size key instead of
                    // relying on position. The key passed, not the call order, states which size
                    // each bitmap is meant for.
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_128, ImageListSize.XtraLarge);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_16, ImageListSize.Small);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_20, ImageListSize.UIDefault);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_24, ImageListSize.MediumSmall);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_48, ImageListSize.MediumLarge);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_64, ImageListSize.Large);
                    _merge_Cells.AddImage(()=> Resources_MultiResImages.Merge_Cells_32, ImageListSize.Medium);
                }

                return _merge_Cells;
            }
        }
    }
}
