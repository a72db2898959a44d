/*
 * Hands out one ImageList per icon name, each holding the same icon at several pixel sizes. Every
 * property follows the same pattern: on first read it creates the list and registers one lambda
 * per size from Resources_MultiResImages, tagged with the matching ImageListSize. The list is
 * stored in a static field and returned on every later read. No property depends on another, so
 * they can be read in any order. Callers share the returned instance, so any change one caller
 * makes to it is seen by all later callers.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        #region Properties

        /// <summary>
        /// Returns the shared list for the AgendaReply icon, with seven entries covering sizes 16,
        /// 20, 24, 32, 48, 64 and 128.
        /// </summary>
        public static ImageList AgendaReply
        {
            get
            {
                // A null field means this is the first read. A later read skips the block and
                // returns the same list, so the seven AddImage calls run only once per field.
                if (_agendaReply is null)
                {
                    // The list is assigned to the field before any image is added, so the field
                    // points at the list while it is still being filled.
                    _agendaReply = new ImageList();
                    // A lambda is passed instead of the image itself. The getter never reads the
                    // resource property directly, which leaves it to ImageList to decide when the
                    // bitmap is fetched.
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_128; }, ImageListSize.Size128);
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_16; }, ImageListSize.Size16);
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_20; }, ImageListSize.Size20);
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_24; }, ImageListSize.Size24);
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_32; }, ImageListSize.Size32);
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_48; }, ImageListSize.Size48);
                    // The number in each resource name matches its ImageListSize argument, so
                    // AgendaReply_64 goes with Size64. A mismatch would file the image under the
                    // wrong size, and nothing here checks the pairing.
                    _agendaReply.AddImage(() => { return Resources_MultiResImages.AgendaReply_64; }, ImageListSize.Size64);
                }

                // Every read after the first returns this same reference. It is never rebuilt,
                // even if a caller changes the list.
                return _agendaReply;
            }
        }

        /// <summary>
        /// Returns the shared list for AgendaUnread, built the same way as AgendaReply with its own
        /// backing field and resources.
        /// </summary>
        public static ImageList AgendaUnread
        {
            get
            {
                // A null check guards creation, so reading the property repeatedly gives back the
                // same list each time.
                if (_agendaUnread is null)
                {
                    _agendaUnread = new ImageList();
                    // Each lambda captures nothing and only reads a static resource property, so
                    // holding on to it keeps no other object alive.
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_128; }, ImageListSize.Size128);
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_16; }, ImageListSize.Size16);
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_20; }, ImageListSize.Size20);
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_24; }, ImageListSize.Size24);
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_32; }, ImageListSize.Size32);
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_48; }, ImageListSize.Size48);
                    // This is the last of the seven sizes. Adding another size means adding one
                    // more line here with the matching resource name and ImageListSize value.
                    _agendaUnread.AddImage(() => { return Resources_MultiResImages.AgendaUnread_64; }, ImageListSize.Size64);
                }

                return _agendaUnread;
            }
        }

        /// <summary>
        /// Returns the shared list for Agenda, built the same way from the Agenda_* resources.
        /// </summary>
        public static ImageList Agenda
        {
            get
            {
                // Each property has its own field. Building Agenda leaves AgendaReply and
                // AgendaUnread untouched, and the reverse is also true.
                if (_agenda is null)
                {
                    _agenda = new ImageList();
                    // The sizes are added from 128 down to 16 and then upward to 64. The same
                    // order is used in most of the getters here.
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_128; }, ImageListSize.Size128);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_16; }, ImageListSize.Size16);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_20; }, ImageListSize.Size20);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_24; }, ImageListSize.Size24);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_32; }, ImageListSize.Size32);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_48; }, ImageListSize.Size48);
                    _agenda.AddImage(() => { return Resources_MultiResImages.Agenda_64; }, ImageListSize.Size64);
                }

                return _agenda;
            }
        }

        /// <summary>
        /// Returns the shared list for AttachmentHistory, with seven sizes from the
        /// AttachmentHistory_* resources.
        /// </summary>
        public static ImageList AttachmentHistory
        {
            get
            {
                // The first read does all the work of creating the list and registering the
                // lambdas. Later reads cost only this null check.
                if (_attachmentHistory is null)
                {
                    _attachmentHistory = new ImageList();
                    // Each call pairs one resource with one size, so the list ends up with exactly
                    // one entry per ImageListSize value used here.
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_128; }, ImageListSize.Size128);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_16; }, ImageListSize.Size16);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_20; }, ImageListSize.Size20);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_24; }, ImageListSize.Size24);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_32; }, ImageListSize.Size32);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_48; }, ImageListSize.Size48);
                    _attachmentHistory.AddImage(() => { return Resources_MultiResImages.AttachmentHistory_64; }, ImageListSize.Size64);
                }

                return _attachmentHistory;
            }
        }

        /// <summary>
        /// Returns the shared list for Attachment. It has the same seven sizes as the other
        /// getters, but adds them in a different order.
        /// </summary>
        public static ImageList Attachment
        {
            get
            {
                // Same guard as the other getters: the list is built once and then reused.
                if (_attachment is null)
                {
                    _attachment = new ImageList();
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_128; }, ImageListSize.Size128);
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_16; }, ImageListSize.Size16);
                    // The order here is 128, 16, 32, 48, 20, 24, 64, unlike the 128, 16, 20, 24,
                    // 32, 48, 64 order most getters use. Each size still appears exactly once.
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_32; }, ImageListSize.Size32);
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_48; }, ImageListSize.Size48);
                    // Size 20 comes after 48 in this getter. Code that looks entries up by their
                    // ImageListSize tag sees the same set as in the other getters.
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_20; }, ImageListSize.Size20);
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_24; }, ImageListSize.Size24);
                    // With this line all seven sizes are present: 16, 20, 24, 32, 48, 64 and 128.
                    _attachment.AddImage(() => { return Resources_MultiResImages.Attachment_64; }, ImageListSize.Size64);
                }

                return _attachment;
            }
        }

        /// <summary>
        /// Returns the shared list for Bold, built from the Bold_* resources at seven sizes.
        /// </summary>
        public static ImageList Bold
        {
            get
            {
                // The list is created only while the field is null, so every reader after the
                // first gets the same instance.
                if (_bold is null)
                {
                    _bold = new ImageList();
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_128; }, ImageListSize.Size128);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_16; }, ImageListSize.Size16);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_20; }, ImageListSize.Size20);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_24; }, ImageListSize.Size24);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_32; }, ImageListSize.Size32);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_48; }, ImageListSize.Size48);
                    _bold.AddImage(() => { return Resources_MultiResImages.Bold_64; }, ImageListSize.Size64);
                }

                return _bold;
            }
        }

        /// <summary>
        /// Returns the shared list for BusinessCard, built from the BusinessCard_* resources at
        /// seven sizes.
        /// </summary>
        public static ImageList BusinessCard
        {
            get
            {
                // A first read creates and fills the list. Every later read returns it unchanged.
                if (_businessCard is null)
                {
                    _businessCard = new ImageList();
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_128; }, ImageListSize.Size128);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_16; }, ImageListSize.Size16);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_20; }, ImageListSize.Size20);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_24; }, ImageListSize.Size24);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_32; }, ImageListSize.Size32);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_48; }, ImageListSize.Size48);
                    _businessCard.AddImage(() => { return Resources_MultiResImages.BusinessCard_64; }, ImageListSize.Size64);
                }

                return _businessCard;
            }
        }

        /// <summary>
        /// Returns the shared list for CenterAlign, built from the CenterAlign_* resources at seven
        /// sizes.
        /// </summary>
        public static ImageList CenterAlign
        {
            get
            {
                // Same lazy guard: creation and the seven registrations happen only on the first
                // read.
                if (_centerAlign is null)
                {
                    _centerAlign = new ImageList();
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_128; }, ImageListSize.Size128);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_16; }, ImageListSize.Size16);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_20; }, ImageListSize.Size20);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_24; }, ImageListSize.Size24);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_32; }, ImageListSize.Size32);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_48; }, ImageListSize.Size48);
                    _centerAlign.AddImage(() => { return Resources_MultiResImages.CenterAlign_64; }, ImageListSize.Size64);
                }

                return _centerAlign;
            }
        }

        /// <summary>
        /// Returns the shared list for Clear, built from the Clear_* resources at seven sizes.
        /// </summary>
        public static ImageList Clear
        {
            get
            {
                // The field stays null until the first read, so no list exists for this icon until
                // some code asks for it.
                if (_clear is null)
                {
                    _clear = new ImageList();
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_128; }, ImageListSize.Size128);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_16; }, ImageListSize.Size16);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_20; }, ImageListSize.Size20);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_24; }, ImageListSize.Size24);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_32; }, ImageListSize.Size32);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_48; }, ImageListSize.Size48);
                    _clear.AddImage(() => { return Resources_MultiResImages.Clear_64; }, ImageListSize.Size64);
                }

                return _clear;
            }
        }

        /// <summary>
        /// Returns the shared list for CommunicationHistory, built from the CommunicationHistory_*
        /// resources at seven sizes.
        /// </summary>
        public static ImageList CommunicationHistory
        {
            get
            {
                // The list is built once here and the same reference is handed out after that.
                if (_communicationHistory is null)
                {
                    _communicationHistory = new ImageList();
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_128; }, ImageListSize.Size128);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_16; }, ImageListSize.Size16);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_20; }, ImageListSize.Size20);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_24; }, ImageListSize.Size24);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_32; }, ImageListSize.Size32);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_48; }, ImageListSize.Size48);
                    _communicationHistory.AddImage(() => { return Resources_MultiResImages.CommunicationHistory_64; }, ImageListSize.Size64);
                }

                return _communicationHistory;
            }
        }

        /// <summary>
        /// Returns the shared list for Company, built from the Company_* resources at seven sizes.
        /// </summary>
        public static ImageList Company
        {
            get
            {
                // Same first-read guard: the list is filled once and then reused.
                if (_company is null)
                {
                    _company = new ImageList();
                    _company.AddImage(() => { return Resources_MultiResImages.Company_128; }, ImageListSize.Size128);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_16; }, ImageListSize.Size16);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_20; }, ImageListSize.Size20);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_24; }, ImageListSize.Size24);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_32; }, ImageListSize.Size32);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_48; }, ImageListSize.Size48);
                    _company.AddImage(() => { return Resources_MultiResImages.Company_64; }, ImageListSize.Size64);
                }

                return _company;
            }
        }

        /// <summary>
        /// Returns the shared list for CopyFormat, built from the CopyFormat_* resources. It is
        /// kept separate from the Copy list below.
        /// </summary>
        public static ImageList CopyFormat
        {
            get
            {
                // CopyFormat has its own field, so building it does not build the Copy list.
                if (_copyFormat is null)
                {
                    _copyFormat = new ImageList();
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_128; }, ImageListSize.Size128);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_16; }, ImageListSize.Size16);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_20; }, ImageListSize.Size20);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_24; }, ImageListSize.Size24);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_32; }, ImageListSize.Size32);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_48; }, ImageListSize.Size48);
                    _copyFormat.AddImage(() => { return Resources_MultiResImages.CopyFormat_64; }, ImageListSize.Size64);
                }

                return _copyFormat;
            }
        }

        /// <summary>
        /// Returns the shared list for Copy, built from the Copy_* resources at seven sizes.
        /// </summary>
        public static ImageList Copy
        {
            get
            {
                // The list is created on the first read and returned as-is on every later one.
                if (_copy is null)
                {
                    _copy = new ImageList();
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_128; }, ImageListSize.Size128);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_16; }, ImageListSize.Size16);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_20; }, ImageListSize.Size20);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_24; }, ImageListSize.Size24);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_32; }, ImageListSize.Size32);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_48; }, ImageListSize.Size48);
                    _copy.AddImage(() => { return Resources_MultiResImages.Copy_64; }, ImageListSize.Size64);
                }

                return _copy;
            }
        }

        /// <summary>
        /// Returns the shared list for Customize, built from the Customize_* resources at seven
        /// sizes.
        /// </summary>
        public static ImageList Customize
        {
            get
            {
                // Same once-only initialisation as the other properties.
                if (_customize is null)
                {
                    _customize = new ImageList();
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_128; }, ImageListSize.Size128);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_16; }, ImageListSize.Size16);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_20; }, ImageListSize.Size20);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_24; }, ImageListSize.Size24);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_32; }, ImageListSize.Size32);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_48; }, ImageListSize.Size48);
                    _customize.AddImage(() => { return Resources_MultiResImages.Customize_64; }, ImageListSize.Size64);
                }

                return _customize;
            }
        }

        /// <summary>
        /// Returns the shared list for CustomView, built from the CustomView_* resources at seven
        /// sizes.
        /// </summary>
        public static ImageList CustomView
        {
            get
            {
                // A null field triggers the build. Once the field is set, this block is never
                // entered again.
                if (_customView is null)
                {
                    _customView = new ImageList();
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_128; }, ImageListSize.Size128);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_16; }, ImageListSize.Size16);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_20; }, ImageListSize.Size20);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_24; }, ImageListSize.Size24);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_32; }, ImageListSize.Size32);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_48; }, ImageListSize.Size48);
                    _customView.AddImage(() => { return Resources_MultiResImages.CustomView_64; }, ImageListSize.Size64);
                }

                return _customView;
            }
        }

        /// <summary>
        /// Returns the shared list for Cut, built from the Cut_* resources at seven sizes.
        /// </summary>
        public static ImageList Cut
        {
            get
            {
                // Creation and the seven registrations happen on the first read only.
                if (_cut is null)
                {
                    _cut = new ImageList();
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_128; }, ImageListSize.Size128);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_16; }, ImageListSize.Size16);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_20; }, ImageListSize.Size20);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_24; }, ImageListSize.Size24);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_32; }, ImageListSize.Size32);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_48; }, ImageListSize.Size48);
                    _cut.AddImage(() => { return Resources_MultiResImages.Cut_64; }, ImageListSize.Size64);
                }

                return _cut;
            }
        }

        /// <summary>
        /// Returns the shared list for Day, built from the Day_* resources at seven sizes.
        /// </summary>
        public static ImageList Day
        {
            get
            {
                // The field is filled on the first read and then returned directly.
                if (_day is null)
                {
                    _day = new ImageList();
                    _day.AddImage(() => { return Resources_MultiResImages.Day_128; }, ImageListSize.Size128);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_16; }, ImageListSize.Size16);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_20; }, ImageListSize.Size20);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_24; }, ImageListSize.Size24);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_32; }, ImageListSize.Size32);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_48; }, ImageListSize.Size48);
                    _day.AddImage(() => { return Resources_MultiResImages.Day_64; }, ImageListSize.Size64);
                }

                return _day;
            }
        }

        /// <summary>
        /// Returns the shared list for DistributionList. It registers the sizes in ascending order,
        /// with 128 added last instead of first.
        /// </summary>
        public static ImageList DistributionList
        {
            get
            {
                // Same lazy guard as the other getters, so this list is also built only once.
                if (_distributionList is null)
                {
                    _distributionList = new ImageList();
                    // The order starts at 16 and rises: 16, 20, 24, 32, 48, 64, then 128.
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_16; }, ImageListSize.Size16);
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_20; }, ImageListSize.Size20);
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_24; }, ImageListSize.Size24);
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_32; }, ImageListSize.Size32);
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_48; }, ImageListSize.Size48);
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_64; }, ImageListSize.Size64);
                    // Size 128 is added here rather than first, which still gives the same seven
                    // sizes as every other getter.
                    _distributionList.AddImage(() => { return Resources_MultiResImages.DistributionList_128; }, ImageListSize.Size128);
                }

                // The returned reference is shared with every other caller of DistributionList.
                return _distributionList;
            }
        }
        #endregion
    }
}
