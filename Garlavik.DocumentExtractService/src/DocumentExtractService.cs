/*
 * Extracts text from a document on disk by choosing extractors from the file's extension and
 * trying them in turn until one returns a result. The direct Extract(path, options) entry and the
 * JSON request entry both run the same path. Options are merged into one flags value, the file is
 * read whole, and failures are reported through Code and Message, with the bytes saved for
 * inspection.
 */
using System;
using System.IO;
using Garlavik.ComponentModel;
using Garlavik.DocumentExtractService.Contract;
using Garlavik.DocumentExtractService.Extractor;
using Garlavik.Infrastructure.Logging;

namespace Garlavik.DocumentExtractService
{
    /// <summary>
    /// 文本提取服务
    /// </summary>
    public class DocumentExtractService : IDocumentExtractService, IDocumentExtractJsonService
    {
        public InvokedResult<ExtractedResult> Extract(string path, ExtractOption[] options)
        {
            var result = new InvokedResult<ExtractedResult>();
            // Options are merged before any check, so every extractor gets one combined value;
            // null or empty options give ExtractOption.None.
            var option = CombineOptions(options);
            var extension = Path.GetExtension(path);
            // 获取提取器
            var extractors = ExtractorFactory.GetExtractors(extension);
            // An unknown extension is rejected before the file is looked for, so a missing file of
            // an unsupported type reports the type error, not the missing file.
            if (extractors == null || extractors.Count == 0)
            {
                result.Code = 400;
                result.Message = "不支持当前文件类型！";
                return result;
            }

            // 获取提取文本
            bool isSucceed = false;
            if (!File.Exists(path))
            {
                result.Code = 400;
                result.Message = "找不到文件：" + path;
                return result;
            }

            // The whole file is loaded once, and the same bytes are handed to every extractor;
            // errors from reading it are not caught here.
            var bytes = File.ReadAllBytes(path);
            foreach (var extractor in extractors)
            {
                try
                {
                    // The first extractor that returns a non-null result wins. One that throws is
                    // logged and the next is tried, and one that returns null also falls through
                    // to the next.
                    result.Value = extractor.Extract(extension, bytes, option);
                }
                catch (Exception exc)
                {
                    Logger.WriteError("提取文本失败", exc);
                    continue;
                }
                if (result.Value != null)
                {
                    isSucceed = true;
                    break;
                }
            }
            if (!isSucceed)
            {
                result.Code = 500;
                result.Message = "提取文本失败";
                // Saving is started without waiting, so the 500 result returns at once while the
                // failed bytes are written under a new name in the temp folder.
                FileHelper.DataToFileAsync("ExtractFailed." + extension, bytes);
            }

            return result;
        }

        InvokedResult<ExtractedResult> IDocumentExtractJsonService.Extract(ExtractDocumentRequest request)
        {
            // The request is dereferenced directly, so a null request throws instead of producing
            // a result.
            return Extract(request.Path, request.Options);
        }

        /// <summary>
        /// 合并选项
        /// </summary>
        private ExtractOption CombineOptions(ExtractOption[] options)
        {
            // Options are OR-ed together as flags starting from None, so duplicates change
            // nothing: [Text, Text] gives Text.
            var option = ExtractOption.None;
            if (options == null)
            {
                return option;
            }

            if (options.Length == 0)
            {
                return option;
            }

            foreach (var option1 in options)
            {
                option |= option1;
            }

            return option;
        }
    }
}
