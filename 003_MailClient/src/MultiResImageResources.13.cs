/*
 * Exposes icons as static ImageList properties, each holding one picture in several sizes drawn
 * from Resources_MultiResImages. Every getter follows one pattern. When its backing field is null,
 * it creates an ImageList, registers seven bitmaps keyed by ImageListSize and keeps the list in
 * that field; otherwise it returns the kept list. The properties read and write only their own
 * fields, so they can be used in any order and none depends on another having been read first.
 */
using MailClient.Common.UI.ImageList;

namespace MailClient;

public static partial class MultiResImageResources
{
    /// <summary>
    /// On the first read _duplicate is null, so a new list is built with seven entries and
    /// returned; a second read finds the field set, skips every AddImage call and returns that same
    /// object.
    /// </summary>
    public static ImageList Duplicate
    {
        get
        {
            // Null is the only sign that the list has not been built yet; no getter resets its
            // field, so once set the list is reused for every later read.
            if (_duplicate == null)
            {
                // The field is assigned before any image is added, so if an AddImage call throws,
                // the field is already non-null and later reads return the partly filled list
                // rather than building it again.
                _duplicate = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_128, ImageListSize.LargeIcon128);
                // Each call passes a lambda rather than the bitmap itself, so the resource member
                // is not read on this line; it is read only when ImageList invokes the delegate.
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_16, ImageListSize.SmallIcon16);
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_20, ImageListSize.SmallIcon20);
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_24, ImageListSize.SmallIcon24);
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_32, ImageListSize.MediumIcon32);
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_48, ImageListSize.LargeIcon48);
                // Each resource suffix must match its ImageListSize member, as duplicate_64 does
                // LargeIcon64; pairing them wrongly would register a bitmap under a different size
                // key than its suffix names.
                _duplicate.AddImage(() => Resources_MultiResImages.duplicate_64, ImageListSize.LargeIcon64);
            }
            // Every caller receives the same ImageList instance, so anything a caller adds to or
            // changes in it is seen by all other readers of Duplicate.
            return _duplicate;
        }
    }

    /// <summary>
    /// Built the same way as Duplicate, with its seven bitmaps taken from the lowercase weather_
    /// resources.
    /// </summary>
    public static ImageList Weather
    {
        get
        {
            // A non-null field means the list was already built, so the body below runs only on a
            // read that finds it null.
            if (_weather == null)
            {
                _weather = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _weather.AddImage(() => Resources_MultiResImages.weather_128, ImageListSize.LargeIcon128);
                // Following the 128 entry added above, the remaining six sizes go in ascending
                // order, 16 through 64, the same order every getter here uses.
                _weather.AddImage(() => Resources_MultiResImages.weather_16, ImageListSize.SmallIcon16);
                _weather.AddImage(() => Resources_MultiResImages.weather_20, ImageListSize.SmallIcon20);
                _weather.AddImage(() => Resources_MultiResImages.weather_24, ImageListSize.SmallIcon24);
                _weather.AddImage(() => Resources_MultiResImages.weather_32, ImageListSize.MediumIcon32);
                _weather.AddImage(() => Resources_MultiResImages.weather_48, ImageListSize.LargeIcon48);
                _weather.AddImage(() => Resources_MultiResImages.weather_64, ImageListSize.LargeIcon64);
            }
            // Returns the stored list, which the branch above has just set if it was still null.
            return _weather;
        }
    }
    
    /// <summary>
    /// Its resources use a capitalised prefix that matches the property name, unlike the lowercase
    /// prefixes used for Duplicate and Weather; member names must be written exactly as the
    /// resource class defines them, since C# is case-sensitive and a mismatch fails to compile.
    /// </summary>
    public static ImageList LeitzCloud
    {
        get
        {
            if (_leitzCloud == null)
            {
                // The new empty list is stored first and filled afterwards, so the field is
                // non-null even while the seven calls below are running.
                _leitzCloud = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_128, ImageListSize.LargeIcon128);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_16, ImageListSize.SmallIcon16);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_20, ImageListSize.SmallIcon20);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_24, ImageListSize.SmallIcon24);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_32, ImageListSize.MediumIcon32);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_48, ImageListSize.LargeIcon48);
                _leitzCloud.AddImage(() => Resources_MultiResImages.LeitzCloud_64, ImageListSize.LargeIcon64);
            }
            return _leitzCloud;
        }
    }

    /// <summary>
    /// The backing field and resource prefix both start lowercase while the property starts
    /// uppercase; only the property name is visible to callers.
    /// </summary>
    public static ImageList VboxxCloud
    {
        get
        {
            if (_vboxxCloud == null)
            {
                _vboxxCloud = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_128, ImageListSize.LargeIcon128);
                // The seven members used here, SmallIcon16 through LargeIcon128, are the only
                // ImageListSize members this class registers, for every icon.
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_16, ImageListSize.SmallIcon16);
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_20, ImageListSize.SmallIcon20);
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_24, ImageListSize.SmallIcon24);
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_32, ImageListSize.MediumIcon32);
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_48, ImageListSize.LargeIcon48);
                _vboxxCloud.AddImage(() => Resources_MultiResImages.vboxxCloud_64, ImageListSize.LargeIcon64);
            }
            return _vboxxCloud;
        }
    }

    /// <summary>
    /// Same lazy pattern; each of the seven AddImage calls registers one resource under one
    /// ImageListSize member, and no member appears twice in the same list.
    /// </summary>
    public static ImageList NextcloudTalk
    {
        get
        {
            if (_nextcloudTalk == null)
            {
                _nextcloudTalk = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_128, ImageListSize.LargeIcon128);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_16, ImageListSize.SmallIcon16);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_20, ImageListSize.SmallIcon20);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_24, ImageListSize.SmallIcon24);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_32, ImageListSize.MediumIcon32);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_48, ImageListSize.LargeIcon48);
                _nextcloudTalk.AddImage(() => Resources_MultiResImages.NextcloudTalk_64, ImageListSize.LargeIcon64);
            }
            // Later reads come straight here, since the field is no longer null after the first
            // build.
            return _nextcloudTalk;
        }
    }
    
    /// <summary>
    /// The list is built on the first read that finds _quickAction null, so code that never reads
    /// this property never creates it.
    /// </summary>
    public static ImageList QuickAction
    {
        get
        {
            if (_quickAction == null)
            {
                _quickAction = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_128, ImageListSize.LargeIcon128);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_16, ImageListSize.SmallIcon16);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_20, ImageListSize.SmallIcon20);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_24, ImageListSize.SmallIcon24);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_32, ImageListSize.MediumIcon32);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_48, ImageListSize.LargeIcon48);
                _quickAction.AddImage(() => Resources_MultiResImages.QuickAction_64, ImageListSize.LargeIcon64);
            }
            return _quickAction;
        }
    }
    
    /// <summary>
    /// Returns one shared list of seven Template_ bitmaps, built on the first read.
    /// </summary>
    public static ImageList Template
    {
        get
        {
            // Checking the field rather than a separate flag keeps build state and cached value in
            // one place: the list exists exactly when the field is non-null.
            if (_template == null)
            {
                _template = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _template.AddImage(() => Resources_MultiResImages.Template_128, ImageListSize.LargeIcon128);
                _template.AddImage(() => Resources_MultiResImages.Template_16, ImageListSize.SmallIcon16);
                _template.AddImage(() => Resources_MultiResImages.Template_20, ImageListSize.SmallIcon20);
                _template.AddImage(() => Resources_MultiResImages.Template_24, ImageListSize.SmallIcon24);
                _template.AddImage(() => Resources_MultiResImages.Template_32, ImageListSize.MediumIcon32);
                _template.AddImage(() => Resources_MultiResImages.Template_48, ImageListSize.LargeIcon48);
                _template.AddImage(() => Resources_MultiResImages.Template_64, ImageListSize.LargeIcon64);
            }
            return _template;
        }
    }
    
    /// <summary>
    /// The backing field is named _aI, pairing with the AI_ resource prefix; the getter follows the
    /// same build-once pattern.
    /// </summary>
    public static ImageList AI
    {
        get
        {
            if (_aI == null)
            {
                _aI = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _aI.AddImage(() => Resources_MultiResImages.AI_128, ImageListSize.LargeIcon128);
                _aI.AddImage(() => Resources_MultiResImages.AI_16, ImageListSize.SmallIcon16);
                _aI.AddImage(() => Resources_MultiResImages.AI_20, ImageListSize.SmallIcon20);
                _aI.AddImage(() => Resources_MultiResImages.AI_24, ImageListSize.SmallIcon24);
                _aI.AddImage(() => Resources_MultiResImages.AI_32, ImageListSize.MediumIcon32);
                _aI.AddImage(() => Resources_MultiResImages.AI_48, ImageListSize.LargeIcon48);
                // After this seventh call the list holds one entry per size used in this class,
                // and the getter never adds to it again.
                _aI.AddImage(() => Resources_MultiResImages.AI_64, ImageListSize.LargeIcon64);
            }
            return _aI;
        }
    }

    /// <summary>
    /// Returns the cached DirectMessages list, creating it and its seven entries on the first read.
    /// </summary>
    public static ImageList DirectMessages
    {
        get
        {
            if (_directMessages == null)
            {
                // Creating a fresh ImageList here means nothing is shared with the other
                // properties' lists, even though all draw from the same resource class.
                _directMessages = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_128, ImageListSize.LargeIcon128);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_16, ImageListSize.SmallIcon16);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_20, ImageListSize.SmallIcon20);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_24, ImageListSize.SmallIcon24);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_32, ImageListSize.MediumIcon32);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_48, ImageListSize.LargeIcon48);
                _directMessages.AddImage(() => Resources_MultiResImages.DirectMessages_64, ImageListSize.LargeIcon64);
            }
            return _directMessages;
        }
    }
    
    /// <summary>
    /// Builds the Mention list on first read; every later read returns the list stored in _mention.
    /// </summary>
    public static ImageList Mention
    {
        get
        {
            if (_mention == null)
            {
                _mention = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _mention.AddImage(() => Resources_MultiResImages.Mention_128, ImageListSize.LargeIcon128);
                _mention.AddImage(() => Resources_MultiResImages.Mention_16, ImageListSize.SmallIcon16);
                _mention.AddImage(() => Resources_MultiResImages.Mention_20, ImageListSize.SmallIcon20);
                _mention.AddImage(() => Resources_MultiResImages.Mention_24, ImageListSize.SmallIcon24);
                _mention.AddImage(() => Resources_MultiResImages.Mention_32, ImageListSize.MediumIcon32);
                _mention.AddImage(() => Resources_MultiResImages.Mention_48, ImageListSize.LargeIcon48);
                // The 64 entry closes the list; adding an eighth size would need a new AddImage
                // call with a matching resource and ImageListSize member.
                _mention.AddImage(() => Resources_MultiResImages.Mention_64, ImageListSize.LargeIcon64);
            }
            return _mention;
        }
    }
    
    /// <summary>
    /// Follows the same pattern for the MultiConversations_ bitmaps; the null check and the seven
    /// registrations run only on the first read.
    /// </summary>
    public static ImageList MultiConversations
    {
        get
        {
            if (_multiConversations == null)
            {
                _multiConversations = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_128, ImageListSize.LargeIcon128);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_16, ImageListSize.SmallIcon16);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_20, ImageListSize.SmallIcon20);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_24, ImageListSize.SmallIcon24);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_32, ImageListSize.MediumIcon32);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_48, ImageListSize.LargeIcon48);
                _multiConversations.AddImage(() => Resources_MultiResImages.MultiConversations_64, ImageListSize.LargeIcon64);
            }
            return _multiConversations;
        }
    }
    
    /// <summary>
    /// Caches the Threads icon list in _threads, built with the same seven sizes as every other
    /// property here.
    /// </summary>
    public static ImageList Threads
    {
        get
        {
            if (_threads == null)
            {
                _threads = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _threads.AddImage(() => Resources_MultiResImages.Threads_128, ImageListSize.LargeIcon128);
                _threads.AddImage(() => Resources_MultiResImages.Threads_16, ImageListSize.SmallIcon16);
                _threads.AddImage(() => Resources_MultiResImages.Threads_20, ImageListSize.SmallIcon20);
                _threads.AddImage(() => Resources_MultiResImages.Threads_24, ImageListSize.SmallIcon24);
                _threads.AddImage(() => Resources_MultiResImages.Threads_32, ImageListSize.MediumIcon32);
                _threads.AddImage(() => Resources_MultiResImages.Threads_48, ImageListSize.LargeIcon48);
                _threads.AddImage(() => Resources_MultiResImages.Threads_64, ImageListSize.LargeIcon64);
            }
            return _threads;
        }
    }
    
    /// <summary>
    /// Lazily builds the Topic list; the lambdas below capture nothing, since each only reads a
    /// static resource member.
    /// </summary>
    public static ImageList Topic
    {
        get
        {
            if (_topic == null)
            {
                _topic = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _topic.AddImage(() => Resources_MultiResImages.Topic_128, ImageListSize.LargeIcon128);
                _topic.AddImage(() => Resources_MultiResImages.Topic_16, ImageListSize.SmallIcon16);
                _topic.AddImage(() => Resources_MultiResImages.Topic_20, ImageListSize.SmallIcon20);
                _topic.AddImage(() => Resources_MultiResImages.Topic_24, ImageListSize.SmallIcon24);
                _topic.AddImage(() => Resources_MultiResImages.Topic_32, ImageListSize.MediumIcon32);
                _topic.AddImage(() => Resources_MultiResImages.Topic_48, ImageListSize.LargeIcon48);
                _topic.AddImage(() => Resources_MultiResImages.Topic_64, ImageListSize.LargeIcon64);
            }
            return _topic;
        }
    }

    /// <summary>
    /// Returns the Share list, building it once from seven Share_ bitmaps when _share is still
    /// null.
    /// </summary>
    public static ImageList Share
    {
        get
        {
            if (_share == null)
            {
                _share = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _share.AddImage(() => Resources_MultiResImages.Share_128, ImageListSize.LargeIcon128);
                _share.AddImage(() => Resources_MultiResImages.Share_16, ImageListSize.SmallIcon16);
                _share.AddImage(() => Resources_MultiResImages.Share_20, ImageListSize.SmallIcon20);
                _share.AddImage(() => Resources_MultiResImages.Share_24, ImageListSize.SmallIcon24);
                _share.AddImage(() => Resources_MultiResImages.Share_32, ImageListSize.MediumIcon32);
                _share.AddImage(() => Resources_MultiResImages.Share_48, ImageListSize.LargeIcon48);
                _share.AddImage(() => Resources_MultiResImages.Share_64, ImageListSize.LargeIcon64);
            }
            return _share;
        }
    }
    
    /// <summary>
    /// Leave_ bitmaps are registered under the same seven ImageListSize members as every other icon
    /// here.
    /// </summary>
    public static ImageList Leave
    {
        get
        {
            if (_leave == null)
            {
                _leave = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _leave.AddImage(() => Resources_MultiResImages.Leave_128, ImageListSize.LargeIcon128);
                _leave.AddImage(() => Resources_MultiResImages.Leave_16, ImageListSize.SmallIcon16);
                _leave.AddImage(() => Resources_MultiResImages.Leave_20, ImageListSize.SmallIcon20);
                _leave.AddImage(() => Resources_MultiResImages.Leave_24, ImageListSize.SmallIcon24);
                _leave.AddImage(() => Resources_MultiResImages.Leave_32, ImageListSize.MediumIcon32);
                _leave.AddImage(() => Resources_MultiResImages.Leave_48, ImageListSize.LargeIcon48);
                _leave.AddImage(() => Resources_MultiResImages.Leave_64, ImageListSize.LargeIcon64);
            }
            return _leave;
        }
    }

    /// <summary>
    /// Builds and caches the Strikeout list in _strikeout on first read.
    /// </summary>
    public static ImageList Strikeout
    {
        get
        {
            if (_strikeout == null)
            {
                // As elsewhere, the list is stored before being filled, so a failed AddImage here
                // also leaves _strikeout non-null.
                _strikeout = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_128, ImageListSize.LargeIcon128);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_16, ImageListSize.SmallIcon16);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_20, ImageListSize.SmallIcon20);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_24, ImageListSize.SmallIcon24);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_32, ImageListSize.MediumIcon32);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_48, ImageListSize.LargeIcon48);
                _strikeout.AddImage(() => Resources_MultiResImages.Strikeout_64, ImageListSize.LargeIcon64);
            }
            return _strikeout;
        }
    }

    /// <summary>
    /// Getter for the ThreadView bitmaps; the field is set on the first read and then returned
    /// unchanged by each later one.
    /// </summary>
    public static ImageList ThreadView
    {
        get
        {
            if (_threadView == null)
            {
                // Building happens inside the getter, so the first read of ThreadView bears the
                // cost of creating the list and registering its seven delegates.
                _threadView = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_128, ImageListSize.LargeIcon128);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_16, ImageListSize.SmallIcon16);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_20, ImageListSize.SmallIcon20);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_24, ImageListSize.SmallIcon24);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_32, ImageListSize.MediumIcon32);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_48, ImageListSize.LargeIcon48);
                _threadView.AddImage(() => Resources_MultiResImages.ThreadView_64, ImageListSize.LargeIcon64);
            }
            return _threadView;
        }
    }

    /// <summary>
    /// Last icon here, built the same way: a null _shorten triggers creation of the list and its
    /// seven entries, and the result is reused afterwards.
    /// </summary>
    public static ImageList Shorten
    {
        get
        {
            if (_shorten == null)
            {
                _shorten = new ImageList();

                // Add images for the ImageListSizes that we want to support.
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_128, ImageListSize.LargeIcon128);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_16, ImageListSize.SmallIcon16);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_20, ImageListSize.SmallIcon20);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_24, ImageListSize.SmallIcon24);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_32, ImageListSize.MediumIcon32);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_48, ImageListSize.LargeIcon48);
                _shorten.AddImage(() => Resources_MultiResImages.Shorten_64, ImageListSize.LargeIcon64);
            }
            // Returns the stored list itself, not a copy, as every getter here does.
            return _shorten;
        }
    }
}
