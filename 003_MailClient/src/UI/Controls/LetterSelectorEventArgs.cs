/*
 * Event data that carries one character, set when created and writable afterwards.
 */
using System;

namespace MailClient.UI.Controls {
   public class LetterSelectorEventArgs : EventArgs {
      public char Letter { get; set; }

      public LetterSelectorEventArgs(char letter) {
         this.Letter = letter;
      }
   }
}
