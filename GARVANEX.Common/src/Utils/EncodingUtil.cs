using System.IO;
using System.Text;
using System.Xml;
using System;

namespace GARVANEX.Common.Utils
{
    /// <summary>
    /// Утилиты для работы с типом <see cref="Encoding"/>
    /// </summary>
    public static class EncodingUtil
    {
        /// <summary>
        /// Осуществляет попытку определить кодировку по содержимому потока
        /// </summary>
        /// <param name="stream">Поток</param>
        /// <exception cref="InvalidOperationException">Если поток не поддерживает произвольный доступ</exception>
        /// <returns>
        /// Кодировка, если она была определена, в противном случае - <see langword="null"/>
        /// </returns>
        public static Encoding DetectEncoding(Stream stream)
        {
            // Checked first because the method sets Position twice, to read from the start and to
            // restore it.
            if (!stream.CanSeek)
            {
                throw new InvalidOperationException("The stream cannot be randomly accessed");
            }

            Encoding result = null;
            // Saved so the caller's read position is unchanged after detection.
            long position = stream.Position;
            stream.Position = 0;
            var buf = new byte[4];
            // A single Read may return fewer than 4 bytes even on a longer stream; each branch
            // checks read before using those bytes.
            int read = stream.Read(buf, 0, 4);

            // Fewer than 2 bytes means no byte order mark can be present, so the result stays
            // null.
            if (read >= 2)
            {
                if (buf[0] == 0xfe && buf[1] == 0xff)
                {
                    result = new UnicodeEncoding(true, true);
                }
                else if (buf[0] == 0xff && buf[1] == 0xfe)
                {
                    // FF FE 00 00 is tested before plain FF FE because the UTF-16 little-endian
                    // mark is a prefix of the UTF-32 one.
                    if (read >= 4 && buf[2] == 0 && buf[3] == 0)
                    {
                        // Both Unicode encodings here are made with byteOrderMark = true, so
                        // GetPreamble returns the same mark that was found.
                        result = new UTF32Encoding(false, true);
                    }
                    else
                    {
                        result = new UnicodeEncoding(false, true);
                    }
                }
                else if (read >= 3 && buf[0] == 0xef && buf[1] == 0xbb && buf[2] == 0xbf)
                {
                    result = Encoding.UTF8;
                }
                else if (read >= 4 && buf[0] == 0 && buf[1] == 0 && buf[2] == 0xfe && buf[3] == 0xff)
                {
                    result = new UTF32Encoding(true, true);
                }
            }

            // Restored on every path that gets past the seek check, whether or not an encoding was
            // found.
            stream.Position = position;

            return result;
        }

        /// <summary>
        /// Получает кодировку из XML декларации потока
        /// </summary>
        /// <param name="stream">
        /// Поток
        /// </param>
        /// <exception cref="InvalidOperationException">
        /// Если поток не поддерживает произвольный доступ
        /// </exception>
        /// <returns>
        /// Кодировка, если она была определена, в противном случае - <see langword="null"/>
        /// </returns>
        public static Encoding DetectEncodingInXmlStream(Stream stream)
        {
            // A byte order mark takes precedence; the XML declaration is read only when none is
            // found.
            Encoding result = DetectEncoding(stream);
            if (result == null)
            {
                long position = stream.Position;
                // Disposing this reader would by default close the stream, so the Position reset
                // after this block depends on the reader settings.
                using (var reader = XmlReader.Create(stream))
                {
                    // Only a declaration as the very first node counts; anything else leaves the
                    // result null.
                    if (reader.Read() && reader.NodeType == XmlNodeType.XmlDeclaration)
                    {
                        string encAttr = reader.GetAttribute("encoding");
                        if (!String.IsNullOrEmpty(encAttr))
                        {
                            // Throws ArgumentException for a name the platform does not know,
                            // instead of returning null.
                            result = Encoding.GetEncoding(encAttr);
                        }
                    }
                }
                stream.Position = position;
            }

            return result;
        }
    }
}
