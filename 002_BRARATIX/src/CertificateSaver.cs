/*
 * Writes an X509Certificate2 to disk as PEM text, either to a given path or to a path the user
 * picks in a save dialog. The dialog overloads build a suggested file name from the certificate's
 * subject simple name and show the dialog. They then hand the chosen path to the path overload,
 * which converts the certificate with X509Certificate2ToPem and writes the lines. A failed write
 * is reported as false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Microsoft.Win32;
using System.IO;

namespace BRARATIX
{
    public class CertificateSaver
    {
        /// <summary>
        /// Saves the input certificate at the input path
        /// </summary>
        /// <param name="path">The file path where to save (e.g. MyPath/cert.cer)</param>
        /// <param name="certificate">The certificate to save</param>
        /// <returns>Whether saving to the path was a success</returns>
        public static bool SaveCertificate(string path, X509Certificate2 certificate)
        {
            // The PEM conversion runs outside the try, so an exception from it reaches the caller
            // instead of becoming false.
            string PemCert = X509Certificate2ToPem(certificate);
            try
            {
                // Splitting on NewLine with RemoveEmptyEntries and writing with WriteAllLines puts
                // a line terminator after every line, including the END marker.
                File.WriteAllLines(path, PemCert.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch
            {
                return false;
            }

            return true;
        }

        public static bool SaveCertificate(X509Certificate2 certificate)
        {
            // Spaces, dots and slashes in the subject simple name become underscores, so for
            // example "my.host name" gives "my_host_name".
            string validFileName = certificate.GetNameInfo(X509NameType.SimpleName, false).Replace(" ", "_").Replace(".", "_").Replace("/", "_"); 
            var saveFileDialog = saveDialog(validFileName);

            saveFileDialog.ShowDialog();

            // If the dialog is cancelled, FileName keeps the suggested name and the result is
            // false. An accepted dialog gives a full path that differs from it, which is then
            // saved.
            return (saveFileDialog.FileName == validFileName) ? false: SaveCertificate(saveFileDialog.FileName, certificate);                       
        }
        
        public static bool SaveCertificate(X509Certificate2 certificate, out string savedTo)
        {
            // savedTo stays empty unless a path different from the suggested name was chosen.
            savedTo = "";
            string validFileName = certificate.GetNameInfo(X509NameType.SimpleName, false).Replace(" ", "_").Replace(".", "_").Replace("/", "_");
            var saveFileDialog = saveDialog(validFileName);

            saveFileDialog.ShowDialog();
            bool result = false;
            if (saveFileDialog.FileName != validFileName)
            {
                result = SaveCertificate(saveFileDialog.FileName, certificate);
                savedTo = saveFileDialog.FileName;
            }

            return result;
        }

        private static SaveFileDialog saveDialog(string validName)
        {
            return new SaveFileDialog
            {
                DefaultExt = ".der",
                AddExtension = true,
                OverwritePrompt = true,
                Filter = "Certificate|*.cer",
                FileName = validName,
            };
        }

        private static string X509Certificate2ToPem(X509Certificate2 certificate)
        {
            string encodedStr = Convert.ToBase64String(certificate.RawData);
            // ToBase64String without formatting options emits no line breaks, so this split
            // normally yields a single element.
            string[] rawLines = encodedStr.Split(Environment.NewLine.ToCharArray());
            List<string> lines = new List<string>();
            foreach (var line in rawLines)
            {
                if (line.Length > 63)
                {
                    // For example, 1000 Base64 characters give chunks at offsets 0, 63, ..., 945:
                    // fifteen lines of 63 characters and a last line of 55.
                    for (int i = 0; i < line.Length; i = i + 63)
                    {
                        lines.Add(line.Substring(i, (i + 63 < line.Length) ? 63 : line.Length - i));
                    }
                }
                else
                {
                    lines.Add(line);
                }
            }
            StringBuilder builder = new StringBuilder();
            builder.Append($"-----BEGIN CERTIFICATE-----" + Environment.NewLine);
            foreach (string line in lines)
            {
                builder.Append(line + Environment.NewLine);
            }
            builder.Append($"-----END CERTIFICATE-----");
            return builder.ToString();
        }
    }
}
