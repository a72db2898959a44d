/*
 * Describes a file for transfer: a name, an optional length and optional UTC times, which are
 * nullable so they can stay unset. A delegate produces the content stream when it is invoked.
 */
using System;
using System.IO;

namespace MailClient.UI.DataObjects
{
    public interface IFileDescriptor
    {
        string Name { get; set; }

        long? Length { get; set; }

        DateTime? CreateTimeUtc { get; set; }

        DateTime? ChangeTimeUtc { get; set; }

        BaseDataObject.Func<Stream> GetStream { get; set; }
    }
}
