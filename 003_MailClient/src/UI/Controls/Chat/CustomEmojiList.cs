/*
 * Holds a dictionary of custom emoji with string keys and values, plus an Enabled flag. It raises
 * EmojiListChanged when the List property is given a different dictionary instance.
 */
using System;
using System.Collections.Generic;

namespace MailClient.UI.Controls.Chat
{
    public class CustomEmojiList
    {
        public event EventHandler EmojiListChanged;
        
        private IReadOnlyDictionary<string, string> list;

        public CustomEmojiList(IReadOnlyDictionary<string, string> customEmoji)
        {
            list = customEmoji;
        }

        public bool Enabled { get; set; }
        
        public IReadOnlyDictionary<string, string> List { 
            get => list; 
            // Only reference identity matters: assigning a new dictionary with the same contents
            // still raises the event, while assigning the same instance again does not.
            set
            {
                // Check if the list has changed (reference comparison)
                if (!ReferenceEquals(list, value))
                {
                    list = value;
                    EmojiListChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }
    }
}
