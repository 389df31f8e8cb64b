/*
 * Copies the remaining contents of a stream into a byte array, reading 1 KiB at a time.
 */
using System.IO;

namespace Garlavik.IO
{
    /// <summary>
    /// IO辅助类
    /// </summary>
    public static class IOUtil
    {
        /// <summary>
        /// 将流转化为字节数组
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static byte[] GetBytes(this Stream stream)
        {
            using (var ms = new MemoryStream())
            {
                byte[] buffer = new byte[1024];
                int count = 0;
                // Reading starts at the current position, which is not reset, and stops when Read
                // returns 0. An empty or already-consumed stream gives an empty array, and the
                // input stream is left open.
                while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, count);
                }

                return ms.ToArray();
            }
        }
    }
}
