/*
 * Builds the stylesheet for PGP status blocks shown in an HTML message view and routes clicks on
 * those blocks to the signature or encryption dialog. The CSS is read from an embedded resource,
 * then icon rules are appended whose image URLs carry a size scaled to the parent control. The
 * result is kept in two static fields and reused while the scaled size stays the same. Addresses
 * are read by path segment: the first names the action, the second the message id and the third
 * the block id.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.IsolatedStorage;

using MailClient.UI.Forms;
using MailClient.Security;
using MailClient.UI.Controls;
using ControlMessageDetail = MailClient.UI.Controls.ControlMessageDetail;
using System.Linq;
using MailClient.Resources;
using InternetProtocol;
using MailClient.Common.UI;
using MailClient.Utils.Text;

namespace MailClient.UI.Security
{
	internal class PGPUserInterface
	{
		public static string PgpCssId
		{
			get { return "pgp_css"; }
		}

		private static string cachedCss;
		private static Size cachedCssSize;

		public static string GetCSS(Control parentControl)
		{
			Size imageSize = ScaleUtils.Scale(parentControl, new Size(16, 16));

			// The cache is reused only if it is non-blank and was built for the same scaled size,
			// so a control with different scaling (say 16x16 scaled to 24x24) forces a rebuild.
			if (!String.IsNullOrWhiteSpace(cachedCss) && cachedCssSize.Equals(imageSize))
				return cachedCss;

			using (Stream resourceStream =
				typeof(WebBrowserJsUtils).Assembly.GetManifestResourceStream("MailClient.SharedCSS.PGPUserInterface.css"))
			using (StreamReader reader = new StreamReader(resourceStream ?? Stream.Null))
			{
				var sb = StringBuilderCache.Acquire();

				sb.AppendReaderContent(reader);

				// Each icon has a normal rule and an inverted one, the inverted one passing true
				// to GetImageUrl.
				sb.Append($@"
				.image_sign {{ background-image: url({ImageProtocol.GetImageUrl("sign", imageSize)}); }}
				.image_encrypt {{ background-image: url({ImageProtocol.GetImageUrl("encrypt", imageSize)}); }}
				.image_warning {{ background-image: url({ImageProtocol.GetImageUrl("warning", imageSize)}); }}
				.image_key {{ background-image: url({ImageProtocol.GetImageUrl("key", imageSize)}); }}
				.image_sign_inverted {{ background-image: url({ImageProtocol.GetImageUrl("sign", imageSize, true)}); }}
				.image_encrypt_inverted {{ background-image: url({ImageProtocol.GetImageUrl("encrypt", imageSize, true)}); }}
				.image_warning_inverted {{ background-image: url({ImageProtocol.GetImageUrl("warning", imageSize, true)}); }}
				.image_key_inverted {{ background-image: url({ImageProtocol.GetImageUrl("key", imageSize, true)}); }}");

				// The size is stored with the string so the next call with an equal size returns
				// the cached text.
				cachedCssSize = imageSize;

				return cachedCss = sb.GetStringAndRelease();
			}
		}

		public static string GetAddressPrefix()
		{
			return @"pgp";
		}

		public static string GetBlockId(Uri address)
		{
			// Segments keep their trailing slash, so it is trimmed before unescaping, e.g.
			// "a%20b/" becomes "a b".
			return Uri.UnescapeDataString(address.Segments[2].AsSpan().TrimEnd('/').ToString());
		}

		public static string GetEmailMessageId(Uri address)
		{
			return Uri.UnescapeDataString(address.Segments[1].AsSpan().TrimEnd('/').ToString());
		}

		public static void HandleAction(IWin32Window owner, Uri address, PGPDecodedMessage message,
			ControlMessageDetail.MessageDisplayInfo displayInfo)
		{
			// Any action other than the four listed is ignored and no dialog opens.
			switch(address.Segments[0].TrimEnd('/'))
			{
				case "signed_by":
				case "signature_warning":
					using (FormSignatureInfo dlg = new FormSignatureInfo(message, displayInfo.MailEnvelope.From.Address))
						dlg.ShowDialog(owner);

					break;

				case "encrypted":
				case "encryption_warning":
					using (FormEncryptionInfo dlg = new FormEncryptionInfo(message, displayInfo.MailEnvelope.From.Address))
						dlg.ShowDialog(owner);

					break;
			}
		}
	}
}
