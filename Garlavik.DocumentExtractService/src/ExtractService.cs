/*
 * Serves text extraction over WCF for data already in memory. Extract checks the extension and
 * bytes, tries each extractor for that extension with ExtractOption.Text, and returns the first
 * non-null text. The older members are thin wrappers: two feed bytes into Extract and hand back
 * only Value, while the HTML one calls HtmlExtractor directly. ServiceBehavior with
 * AddressFilterMode.Prefix lets the service accept messages whose address only starts with the
 * endpoint address.
 */
using Garlavik.ComponentModel;
using Garlavik.DocumentExtractService.Contract;
using Garlavik.DocumentExtractService.Extractor;
using Garlavik.Infrastructure.Logging;
using System;
using System.IO;
using System.ServiceModel;

namespace Garlavik.DocumentExtractService
{
    /// <summary>
    /// 文本提取服务
    /// </summary>
    [ServiceBehavior(AddressFilterMode = AddressFilterMode.Prefix)]
    public class ExtractService : IDocumentExtract, IDocumentExtract2
    {
        /// <summary>
        /// Every failure comes back as a result, not an exception: 400 for bad input or an
        /// unsupported type, and 500 when no extractor yields text or anything else throws.
        /// </summary>
        public InvokedResult<string> Extract(string extensionName, byte[] data)
        {
            var result = new InvokedResult<string>();
            try
            {
                if (string.IsNullOrWhiteSpace(extensionName))
                {
                    result.Code = 400;
                    result.Message = "无效的扩展名";
                    return result;
                }
                // Null and zero-length data are both refused before any extractor runs.
                if (data == null || data.Length == 0)
                {
                    result.Code = 400;
                    result.Message = "文本内容不能为空";
                    return result;
                }

                // 获取提取器
                var extractors = ExtractorFactory.GetExtractors(extensionName);
                if (extractors == null || extractors.Count == 0)
                {
                    result.Code = 400;
                    result.Message = "不支持当前文件类型！";
                    return result;
                }

                // 获取提取文本
                bool isSucceed = false;
                foreach (var extractor in extractors)
                {
                    try
                    {
                        // Only text is asked for, and a result counts only if its Text is
                        // non-null; a result without text moves on to the next extractor.
                        var extractedResult = extractor.Extract(extensionName, data, ExtractOption.Text);
                        if (extractedResult == null || extractedResult.Text == null)
                        {
                            continue;
                        }
                        result.Value = extractedResult.Text;
                        isSucceed = true;
                        break;
                    }
                    catch (Exception exc)
                    {
                        isSucceed = false;
                        // An extractor that throws is logged as a warning, not an error, and the
                        // loop goes on to the next one.
                        Logger.WriteWarning("提取文本失败", exc);
                    }
                }

                if (!isSucceed)
                {
                    result.Code = 500;
                    result.Message = "提取文本失败";
                    // The input bytes are saved without awaiting, so the failed sample can be
                    // looked at later while the result returns at once.
                    FileHelper.DataToFileAsync("ExtractFailed." + extensionName, data);
                }
            }
            catch (Exception exc)
            {
                // This catch handles exceptions that escape the checks or the factory; the bytes
                // are not saved on this path.
                result.Code = 500;
                result.Message = "提取文本失败：";
                Logger.WriteError("提取文本失败", exc);
            }

            return result;
        }

        /// <summary>
        /// 仅为兼容以前的接口；请使用Extract
        /// </summary>
        [Obsolete("仅为兼容以前的接口；请使用Extract")]
        public string ExtractTextFromFile(string filePath)
        {
            // The file is read outside Extract's try, so a missing or unreadable file throws to
            // the caller. On a failed extraction, Code and Message are dropped and the caller gets
            // only Value.
            return Extract(Path.GetExtension(filePath), File.ReadAllBytes(filePath)).Value;
        }

        /// <summary>
        /// 仅为兼容以前的接口；请使用Extract
        /// </summary>
        [Obsolete("仅为兼容以前的接口；请使用Extract")]
        public string ExtractTextFromHtmlSource(string htmlSource)
        {
            // Bypasses the extractor list and options and converts the HTML string directly.
            return HtmlExtractor.HtmlToText(htmlSource);
        }

        /// <summary>
        /// 仅为兼容以前的接口；请使用Extract
        /// </summary>
        [Obsolete("仅为兼容以前的接口；请使用Extract")]
        public string ExtractTextFromFileData(string fileName, byte[] fileData)
        {
            // Only the extension of fileName is used, so "report.pdf" gives ".pdf"; nothing is
            // read from disk.
            return Extract(Path.GetExtension(fileName), fileData).Value;
        }
    }
}
