/*
 * Writes byte data to uniquely named files in a configured temp folder without blocking the
 * caller, and deletes files, logging failures instead of throwing them. The folder comes from the
 * TempFileDir app setting, read once when the type is first used.
 */
using Garlavik.Common.Utilities;
using Garlavik.Infrastructure.Logging;
using System;
using System.IO;

namespace Garlavik.DocumentExtractService
{
    /// <summary>
    /// 文件帮助类
    /// </summary>
    public class FileHelper
    {
        static readonly string _TempFileDir;

        static FileHelper()
        {
            _TempFileDir = PathHelper.GetRootedPath(System.Configuration.ConfigurationManager.AppSettings["TempFileDir"]);
        }

        /// <summary>
        /// 将字节数组转换为文件
        /// </summary>
        public static async void DataToFileAsync(string extensionName, byte[] data)
        {
            // The method is async void, so callers cannot await it or observe its exceptions;
            // every error is caught and logged here.
            try
            {
                // A new Guid placed in front of the given suffix keeps concurrent saves from
                // colliding; extensionName is appended as is.
                var fileName = Path.Combine(_TempFileDir, Guid.NewGuid() + extensionName);
                File.WriteAllBytes(fileName, data);

                // The stream starts at offset zero, so this writes the same bytes over the ones
                // just written, and the file ends up holding data once.
                using (var writer = File.Open(fileName, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    await writer.WriteAsync(data, 0, data.Length);
                }
            }
            catch (Exception exc)
            {
                Logger.WriteError("数据转换为文件失败", exc);
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        public static void DeleteFile(string filePath)
        {
            try
            {
                // A missing file is not an error for File.Delete; other failures are logged as
                // warnings and swallowed.
                File.Delete(filePath);
            }
            catch (Exception exc)
            {
                Logger.WriteWarning("删除文件失败：" + filePath, exc);
            }
        }
    }
}
