/*
 * Reads a stream to its end into a byte array, and gzip-compresses or decompresses byte arrays by
 * running them through a GZipStream backed by a MemoryStream. Both compression methods reject null
 * or empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.IO.Compression;

namespace Garlavik.Common {
    public static class StreamHelper {
        public static byte[] ReadBytes(this Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream", "steram不能为null。");
            }

            int bufferSize = 1024;
            byte[] buffer = new byte[bufferSize];

            var bytes = new List<byte>();
            // Reads in 1024-byte chunks from the stream's current position until Read returns 0,
            // so the caller must position the stream first.
            while (true) {
                int rd = stream.Read(buffer, 0, bufferSize);
                if (rd == 0) {
                    break;
                }
                for (int i = 0; i < rd; i++) {
                    bytes.Add(buffer[i]);
                }
            }
            return bytes.ToArray();
        }

        public static byte[] Decompress(this byte[] input) {
            if (input == null) {
                throw new ArgumentNullException("input", "输入字节数组不能为null");
            }
            if (input.Length == 0) {
                throw new ArgumentException("input长度不能为0");
            }
            // Disposing the GZipStream also disposes the MemoryStream it wraps.
            using (Stream stream = new GZipStream(new MemoryStream(input), CompressionMode.Decompress)) {
                return stream.ReadBytes();
            }
        }

        public static byte[] Compress(this byte[] input) {
            if (input == null) {
                throw new ArgumentNullException("input", "输入字符串不能为null");
            }
            if (input.Length == 0) {
                throw new ArgumentException("input长度不能为0");
            }
            using (Stream outStream = new MemoryStream()) {
                // leaveOpen is true so that Close can flush the gzip footer without closing
                // outStream, which is still needed for reading the result.
                var zipStream = new GZipStream(outStream, CompressionMode.Compress, true);
                zipStream.Write(input, 0, input.Length);
                zipStream.Close();
                // Rewinding is required because ReadBytes starts reading from the current
                // position, which sits at the end after writing.
                outStream.Position = 0;
                return outStream.ReadBytes();
            }
        }
    }
}
