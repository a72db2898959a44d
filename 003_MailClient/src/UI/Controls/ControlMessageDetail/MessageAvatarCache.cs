/*
 * Thread-safe map from sender address to avatar image key, shared by message header handlers so
 * each sender's avatar is built once. Every access locks the dictionary.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;

namespace MailClient.UI.Controls.ControlMessageDetail;

public class MessageAvatarCache
{
    public Size AvatarSize { get; private set; }

    private Dictionary<string, string> cachedUrls = new();

    public MessageAvatarCache(Size avatarSize)
    {
        this.Init(avatarSize);
    }

    public void Init(Size avatarSize)
    {
        this.AvatarSize = avatarSize;
        // The stored size is twice the requested one in each dimension, so 40x40 becomes 80x80;
        // Init does not clear entries already cached.
        this.AvatarSize = new Size(avatarSize.Width * 2, avatarSize.Height * 2);
    }

    public bool TryGetValue(string key, [NotNullWhen(true)] out string? value)
    {
        lock (this.cachedUrls)
        {
            return cachedUrls.TryGetValue(key, out value);
        }
    }

    public void Store(string key, string value)
    {
        lock (this.cachedUrls)
        {
            this.cachedUrls[key] = value;
        }
    }

    public void Clear()
    {
        lock (this.cachedUrls)
        {
            this.cachedUrls.Clear();
        }
    }
}
