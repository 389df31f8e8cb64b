/*
 * Validates email and IPv4 strings with regular expressions, and converts strings to and from
 * gzip-compressed bytes or Base64 text. A string is encoded to bytes, gzipped into a MemoryStream,
 * then read back through StreamHelper.ReadBytes. Decompression runs the same path in reverse.
 * Without an explicit encoding, Encoding.Unicode (UTF-16 little-endian) is used, and the same
 * encoding must be given on both sides or the text comes back garbled.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.IO.Compression;

namespace Garlavik.Common {
    public static class StringHelper {
        public static bool IsEmailAddress(this string str) {
            if (string.IsNullOrEmpty(str)) return false;
            return Regex.IsMatch(str, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*", RegexOptions.IgnoreCase);
        }

        public static bool IsIPV4Address(this string str) {
            if (string.IsNullOrEmpty(str)) return false;
            // Anchored to the whole string: exactly four dot-separated groups, each numerically at
            // most 255.
            return Regex.IsMatch(str, @"^(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})\.(2[0-5]{2}|2[0-4][0-9]|1?[0-9]{1,2})$", RegexOptions.IgnoreCase);
        }

        #region 字符串压缩
        /// <summary>
        /// 压缩字符词字节数组
        /// </summary>
        /// <returns>压缩后的字节数组</returns>
        public static byte[] Compress(this string input) {
            // Uses Encoding.Unicode, so each character becomes at least two bytes before
            // compression.
            return Compress(input, Encoding.Unicode);
        }

        /// <summary>
        /// 压缩字符词字节数组
        /// </summary>
        public static byte[] Compress(this string input, Encoding encoding) {
            // An empty string is allowed here and yields a valid gzip stream, unlike the
            // byte-array Compress in StreamHelper.
            if (input == null) {
                throw new ArgumentNullException("input", "输入字符串不能为null");
            }
            if (encoding == null) {
                throw new ArgumentNullException("encoding", "编码不能为null");
            }
            //开始压缩
            byte[] bytes = encoding.GetBytes(input);
            using (Stream outStream = new MemoryStream()) {
                var zipStream = new GZipStream(outStream, CompressionMode.Compress, true);
                zipStream.Write(bytes, 0, bytes.Length);
                // Close flushes the gzip footer; the stream stays open because of leaveOpen, and
                // Position is reset so the whole output is read back.
                zipStream.Close();
                outStream.Position = 0;
                return StreamHelper.ReadBytes(outStream);
            }
        }

        /// <summary>
        /// 解压字符串字节数组
        /// </summary>
        public static string Decompress(byte[] input) {
            // Unlike the StreamHelper extension, this method takes the byte array as a plain
            // argument.
            return Decompress(input, Encoding.Unicode);
        }

        /// <summary>
        /// 解压字符串字节数组
        /// </summary>
        public static string Decompress(byte[] input, Encoding encoding) {
            if (input == null) {
                throw new ArgumentNullException("input", "输入字节数组不能为null");
            }
            if (encoding == null) {
                throw new ArgumentNullException("encoding", "编码不能为null");
            }
            //解压缩
            using (Stream stream = new GZipStream(new MemoryStream(input), CompressionMode.Decompress)) {
                // Input that is not valid gzip data throws InvalidDataException while it is being
                // read.
                return encoding.GetString(stream.ReadBytes());
            }
        }

        /// <summary>
        /// 压缩字符串并转换为BASE 64字符串
        /// </summary>
        public static string CompressToBase64String(this string input) {
            // Uses the UTF-16 overload, so the text must be decoded with
            // DecompressFromBase64String using the same default encoding.
            return Convert.ToBase64String(input.Compress());
        }

        /// <summary>
        /// 压缩字符串并转换为BASE 64字符串
        /// </summary>
        public static string CompressToBase64String(this string input, Encoding encoding) {
            return Convert.ToBase64String(input.Compress(encoding));
        }

        /// <summary>
        /// 将BASE 64字符串转换为字节数组并解压数组
        /// </summary>
        public static string DecompressFromBase64String(this string input) {
            // Uses UTF-16 to match CompressToBase64String without an encoding argument.
            return DecompressFromBase64String(input, Encoding.Unicode);
        }

        /// <summary>
        /// 将BASE 64字符串转换为字节数组并解压数组
        /// </summary>
        public static string DecompressFromBase64String(this string input, Encoding encoding) {
            //检测参数
            if (input == null) {
                throw new ArgumentNullException("input", "输入字符串不能为null");
            }
            if (encoding == null) {
                throw new ArgumentNullException("encoding", "编码不能为null");
            }

            // Text that is not valid Base64 throws FormatException before any decompression
            // starts.
            byte[] bytes = Convert.FromBase64String(input);
            //解压
            using (Stream outStream = new GZipStream(new MemoryStream(bytes), CompressionMode.Decompress)) {
                // The decompressed bytes are decoded with the given encoding, which must match the
                // one used for compression.
                return encoding.GetString(outStream.ReadBytes());
            }
        }
        #endregion

    }
}
