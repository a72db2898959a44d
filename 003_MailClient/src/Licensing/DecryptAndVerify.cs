using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using static MailClient.Program;


namespace MailClient.Licensing
{

	/// <summary>
	/// Possible attack description:
	/// 
	/// 1, don't download update file, accept as your license
	/// 2, try to modify the update, eg add your domains 
	/// 3, modified RSA key will be detected because the new sign key is different from the original one
	/// 4, modified sign key will change the signature match the RSA public key
	/// 5, signature can be modified with the servers private RSA key to allow anything
	/// </summary>
	public class DecryptAndVerify
	{
		private static RSA signAlgorithm;
		private static RSA encryptAlgorithm;

		/// <param name="signKeyXml">The key used to sign and verify license (private)</param>
		/// <exception cref="CryptographicException">An error occurred while reading the key XML.</exception>
		/// <exception cref="ArgumentNullException"><paramref name="signKeyXml" /> is <see langword="null" />.</exception>
		public DecryptAndVerify(string signKeyXml, string encryptKeyXml)
		{
			try
			{
				signAlgorithm = RSA.Create();
				signAlgorithm.FromXmlString(signKeyXml);
				encryptAlgorithm = RSA.Create();
				encryptAlgorithm.FromXmlString(encryptKeyXml);
			}
			catch (TypeInitializationException e)
			{
				throw new CryptographicException(e.Message, e);
			}
		}

		/// <summary>
		/// returns false if the data was tampered with and the text can be vulnurable to injections
		/// </summary>
		public bool DecryptAndVerifyString(string inputString, [NotNullWhen(true)] out string? decryptedText)
		{
			try
			{
				// convert text inputString from base64 to its byte representation
				var decodedBytes = Convert.FromBase64String(inputString);

				// calculate how many blocks based on legth of the input string byte array
				var blocksToDecrypt = (decodedBytes.Length + (encryptAlgorithm.KeySize / 8) - 1) / (encryptAlgorithm.KeySize / 8);

				// decrypt the data
				using (var ms = new MemoryStream())
				{
					for (var i = 0; i < blocksToDecrypt; i++)
					{
						//decrypted by block the size were encrypted
						var blockBytes = new byte[decodedBytes.Length - encryptAlgorithm.KeySize / 8 * i > encryptAlgorithm.KeySize / 8 ? encryptAlgorithm.KeySize / 8 : decodedBytes.Length - encryptAlgorithm.KeySize / 8 * i];

						//read the block for decrypting
						Buffer.BlockCopy(decodedBytes, encryptAlgorithm.KeySize / 8 * i, blockBytes, 0, blockBytes.Length);

						//decrypt the block
						var decryptedBytes = encryptAlgorithm.Decrypt(blockBytes, RSAEncryptionPadding.OaepSHA1);

						//write it to the memory stream
						ms.Write(decryptedBytes, 0, decryptedBytes.Length);
					}

					ms.Position = 0;

					using (var reader = new BinaryReader(ms))
					{
						// read output stream
						var length = reader.ReadInt32();
						var text = reader.ReadBytes(length);
						var length2 = reader.ReadInt32();
						var sign = reader.ReadBytes(length2);

						//verify with RSA
						//  verification which means that an attacker is not able to change the timestamp and url, because then this validation would not succeed

						decryptedText = Encoding.UTF8.GetString(text);

						return signAlgorithm.VerifyData(text,
							sign,
							HashAlgorithmName.SHA1,
							RSASignaturePadding.Pkcs1);
					}
				}
			}
			catch (Exception exc)
			{
				Program.ErrorReporterFactory.Create().ReportException(exc, ErrorReporter.ReporterMode.Silent);
				decryptedText = null;
				return false;
			}
		}

		/// <summary>
		/// returns false if the data was tampered with and the text can be vulnurable to injections
		/// </summary>
		public bool DecryptAndVerifyStringV1(string inputString, [NotNullWhen(true)] out string? decryptedText)
		{
			try
			{
				var stridedKeySize = encryptAlgorithm.KeySize / 8 % 3 != 0 ? encryptAlgorithm.KeySize / 8 / 3 * 4 + 4 : encryptAlgorithm.KeySize / 8 / 3 * 4;

				var blocksToDecrypt = inputString.Length / stridedKeySize;

				//decrypt the data
				using (var ms = new MemoryStream())
				{
					for (var i = 0; i < blocksToDecrypt; i++)
					{
						var blockString = inputString.Substring(stridedKeySize * i, stridedKeySize);

						//convert block from base64 to bytes
						var blockBytes = Convert.FromBase64String(blockString);

						//decrypt the block
						var decryptedBytes = encryptAlgorithm.Decrypt(blockBytes, RSAEncryptionPadding.OaepSHA1);

						//write it to the memory stream
						ms.Write(decryptedBytes, 0, decryptedBytes.Length);
					}

					ms.Flush();

					string xmlPart = String.Empty;
					string signValueBase64 = String.Empty;
					string valueText = String.Empty;

					// read output stream
					using (var strem = new StringReader(Encoding.UTF32.GetString(ms.ToArray())))
					{
						// extract input string information from xml

						// Create an XmlReader
						using (var reader = new XmlTextReader(strem))
						{
							reader.DtdProcessing = DtdProcessing.Prohibit;

							//read to the signature node
							while (reader.Read())
							{
								switch (reader.NodeType)
								{
									case XmlNodeType.Element: // The node is an element.
										xmlPart = reader.Name;
										break;
									case XmlNodeType.Text: // The text in each element.
										if (xmlPart == "sign")
										{
											signValueBase64 = reader.Value;
										}
										else if (xmlPart == "body")
										{
											valueText = reader.Value;
										}
										break;
								}
							}

							//valid required values for signature not missing
							if (signValueBase64 == String.Empty || valueText == String.Empty)
							{
								throw new FormatException("Invalid License Format");
							}

							//verify with RSA
							//  verification which means that an attacker is not able to change the timestamp and url, because then this validation would not succeed

							//set output decryptedText to the body text
							decryptedText = valueText;
							//decode sign value to bytes from base64
							var valueBytes = Convert.FromBase64String(signValueBase64);

							//encode text as bytes
							var textBytes = Encoding.UTF32.GetBytes(valueText);
							//verify body sign is signed and attacherd body is the same as has been signed

							// verify
							return signAlgorithm.VerifyData(textBytes,
								valueBytes,
								HashAlgorithmName.SHA1,
								RSASignaturePadding.Pkcs1);
						}
					}
				}
			}
			catch (Exception exc)
			{
				Program.ErrorReporterFactory.Create().ReportException(exc, ErrorReporter.ReporterMode.Silent);
				decryptedText = null;
				return false;
			}
		}
	}
}
