namespace MailClient
{
    /// <summary>
    /// Don't modify, this file is auto generated!!!!!!!
    /// </summary>
    public static partial class MultiResImageResources
    {
    /// <summary>
    /// Each field caches one icon set and stays null until its property is first read. After that
    /// it keeps the same instance for the life of the process, because nothing in this class clears
    /// or replaces it.
    /// </summary>
#if false
    private static MailClient.Common.UI.ImageList.ImageList _border_all;
    private static MailClient.Common.UI.ImageList.ImageList _border_bottom;
    private static MailClient.Common.UI.ImageList.ImageList _border_inside;
    private static MailClient.Common.UI.ImageList.ImageList _border_left;
    private static MailClient.Common.UI.ImageList.ImageList _border_None;
    private static MailClient.Common.UI.ImageList.ImageList _border_outside;
    private static MailClient.Common.UI.ImageList.ImageList _border_right;
    private static MailClient.Common.UI.ImageList.ImageList _border_top;
    private static MailClient.Common.UI.ImageList.ImageList _align_BottomCenter;
    private static MailClient.Common.UI.ImageList.ImageList _align_BottomLeft;
    private static MailClient.Common.UI.ImageList.ImageList _align_BottomRight;
    private static MailClient.Common.UI.ImageList.ImageList _align_MidCenter;
    private static MailClient.Common.UI.ImageList.ImageList _align_MidLeft;
    private static MailClient.Common.UI.ImageList.ImageList _align_MidRight;
    private static MailClient.Common.UI.ImageList.ImageList _align_TopCenter;
    private static MailClient.Common.UI.ImageList.ImageList _align_TopLeft;
    private static MailClient.Common.UI.ImageList.ImageList _align_TopRight;
#endif
        /// <summary>
        /// Icon set for the "all borders" button, built on first read. It holds seven sizes: 16,
        /// 20, 24, 32, 48, 64 and 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderAll
        {
            get
            {
                // The null test is the only guard, so the set is built once. Every later read
                // returns the same object, and callers that add to or change it affect every other
                // user of this property.
                if (_border_all == null)
                {
                    // The field is assigned before any image is added. If an AddImage call below
                    // throws, the field still holds the partly filled set, and later reads return
                    // it without building it again.
                    _border_all = new MailClient.Common.UI.ImageList.ImageList();
                // Each AddImage gets a delegate, not an image. The resource property inside the
                // lambda runs only when that delegate is invoked, so this getter itself reads no
                // bitmap data.
                _border_all.AddImage(() =>
                {
                    // The largest size is registered first here. Other properties use a different
                    // order, and nothing in this class relies on the order of the calls.
                    return Resources_MultiResImages.Border_all_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_all.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_all_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_all;
            }
        }
        /// <summary>
        /// Icon set for the bottom-border button, with the same seven sizes as BorderAll.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderBottom
        {
            get
            {
                // The set is built once, as in BorderAll. The first read creates and fills it, and
                // every later read returns that instance.
                if (_border_bottom == null)
                {
                    _border_bottom = new MailClient.Common.UI.ImageList.ImageList();
                // Unlike the other border sets, this one registers 16 before 128. The sizes that
                // end up in the set are the same.
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_bottom.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_bottom_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_bottom;
            }
        }
        /// <summary>
        /// Icon set for the inside-borders button, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderInside
        {
            get
            {
                // The set is built once, on first read.
                if (_border_inside == null)
                {
                    _border_inside = new MailClient.Common.UI.ImageList.ImageList();
                // Each call pairs one resource with the size tag that follows it. Adding a new
                // size means adding a resource with the matching suffix and a call with the
                // matching tag.
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_inside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_inside_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_inside;
            }
        }
        /// <summary>
        /// Icon set for the left-border button, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderLeft
        {
            get
            {
                // The set is built once, on first read.
                if (_border_left == null)
                {
                    _border_left = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_left.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_left_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_left;
            }
        }
        /// <summary>
        /// Icon set for the no-border button. Its fields and resources are spelled with a capital
        /// N, and the property name does not follow that spelling.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderNone
        {
            get
            {
                // The set is built once, on first read.
                if (_border_None == null)
                {
                    _border_None = new MailClient.Common.UI.ImageList.ImageList();
                // The resource names in this block use "Border_None_" and must match that spelling
                // exactly, or the code does not compile.
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_None.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_None_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_None;
            }
        }
        /// <summary>
        /// Icon set for the outside-border button, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderOutside
        {
            get
            {
                // The set is built once, on first read.
                if (_border_outside == null)
                {
                    _border_outside = new MailClient.Common.UI.ImageList.ImageList();
                // One call per size, seven in all. Removing a call leaves that size absent from
                // this set only.
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_outside.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_outside_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_outside;
            }
        }
        /// <summary>
        /// Icon set for the right-border button, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderRight
        {
            get
            {
                // The set is built once, on first read.
                if (_border_right == null)
                {
                    _border_right = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_right.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_right_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_right;
            }
        }
        /// <summary>
        /// Icon set for the top-border button, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList BorderTop
        {
            get
            {
                // The set is built once, on first read.
                if (_border_top == null)
                {
                    _border_top = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _border_top.AddImage(() =>
                {
                    return Resources_MultiResImages.Border_top_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _border_top;
            }
        }
        /// <summary>
        /// Icon set for bottom-center cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignBottomCenter
        {
            get
            {
                // The set is built once, on first read, and the same instance is returned
                // afterwards.
                if (_align_BottomCenter == null)
                {
                    _align_BottomCenter = new MailClient.Common.UI.ImageList.ImageList();
                // The alignment resources use an "Align_" prefix followed by the position name,
                // then the size suffix.
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_BottomCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomCenter_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_BottomCenter;
            }
        }
        /// <summary>
        /// Icon set for bottom-left cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignBottomLeft
        {
            get
            {
                // The set is built once, on first read.
                if (_align_BottomLeft == null)
                {
                    _align_BottomLeft = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_BottomLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomLeft_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_BottomLeft;
            }
        }
        /// <summary>
        /// Icon set for bottom-right cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignBottomRight
        {
            get
            {
                // The set is built once, on first read.
                if (_align_BottomRight == null)
                {
                    _align_BottomRight = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_BottomRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_BottomRight_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_BottomRight;
            }
        }
        /// <summary>
        /// Icon set for middle-center cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignMidCenter
        {
            get
            {
                // The set is built once, on first read.
                if (_align_MidCenter == null)
                {
                    _align_MidCenter = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_MidCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidCenter_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_MidCenter;
            }
        }
        /// <summary>
        /// Icon set for middle-left cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignMidLeft
        {
            get
            {
                // The set is built once, on first read.
                if (_align_MidLeft == null)
                {
                    _align_MidLeft = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_MidLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidLeft_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_MidLeft;
            }
        }
        /// <summary>
        /// Icon set for middle-right cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignMidRight
        {
            get
            {
                // The set is built once, on first read.
                if (_align_MidRight == null)
                {
                    _align_MidRight = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_MidRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_MidRight_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_MidRight;
            }
        }
        /// <summary>
        /// Icon set for top-center cell alignment. It holds the same seven sizes as the others but
        /// adds them in a different order.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignTopCenter
        {
            get
            {
                // The set is built once, on first read.
                if (_align_TopCenter == null)
                {
                    _align_TopCenter = new MailClient.Common.UI.ImageList.ImageList();
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                // Here the 64 size is registered second instead of last. The set still ends up
                // with one image per size, from 16 to 128.
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_TopCenter.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopCenter_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                }
                return _align_TopCenter;
            }
        }
        /// <summary>
        /// Icon set for top-left cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignTopLeft
        {
            get
            {
                // The set is built once, on first read.
                if (_align_TopLeft == null)
                {
                    _align_TopLeft = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_TopLeft.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopLeft_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_TopLeft;
            }
        }
        /// <summary>
        /// Icon set for top-right cell alignment, with seven sizes from 16 to 128.
        /// </summary>
        public static MailClient.Common.UI.ImageList.ImageList AlignTopRight
        {
            get
            {
                // The set is built once, on first read.
                if (_align_TopRight == null)
                {
                    _align_TopRight = new MailClient.Common.UI.ImageList.ImageList();
                // The delegate defers reading the resource until the set asks for it.
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_128;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size128);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_16;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size16);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_20;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size20);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_24;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size24);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_32;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size32);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_48;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size48);
                _align_TopRight.AddImage(() =>
                {
                    return Resources_MultiResImages.Align_TopRight_64;
                }, MailClient.Common.UI.ImageList.ImageListSize.Size64);
                }
                return _align_TopRight;
            }
        }
    }
}
