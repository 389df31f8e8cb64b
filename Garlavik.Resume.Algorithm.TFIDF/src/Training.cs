/*
 * Builds the IDF table that Scoring loads from a directory of plain-text resumes. The static
 * constructor reads the configured paths and the stop-word list and initializes segmentation.
 * GenerateIDFResults then counts how many files contain each term and converts each count to
 * log10(fileCount / documentCount). It writes the table in the binary layout Scoring reads.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using Garlavik.Search.Segmentation;
using System.Diagnostics;
using System;

namespace Garlavik.Resume.Algorithm.TFIDF
{
    public class Training
    {
        private static readonly string trainingMaterialsPath;
        /// <summary>
        /// Read from the same stop_words_file setting as Scoring, so both sides drop the same
        /// words.
        /// </summary>
        private static readonly string[] stopWords;
        private static readonly string idfResultDictFile;

        static Training()
        {
            string stopWordsPath;
            try
            {
                trainingMaterialsPath = ConfigurationManager.AppSettings["tfidf_training_materials_path"];
                stopWordsPath = ConfigurationManager.AppSettings["stop_words_file"];
                idfResultDictFile = ConfigurationManager.AppSettings["idf_result_dict_file"];
            }
            catch
            {
                throw new Exception("必须提供tfidf_training_materials_path和stop_words_file和idf_result_dict_file配置项.");
            }
            StreamReader stopWordsSR = new StreamReader(stopWordsPath);
            string stopWordsString = stopWordsSR.ReadToEnd();
            stopWordsSR.Close();
            // Splitting on CR and LF as separate characters and dropping empty entries accepts
            // both CRLF and LF line endings.
            stopWords = stopWordsString.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

            if (!WordSegmentation.IsInited)
            {
                WordSegmentation.Init();
            }
        }

        public static void GenerateIDFResults()
        {
            Dictionary<string, int> tagNumInResumes = new Dictionary<string, int>();
            DirectoryInfo root = new DirectoryInfo(trainingMaterialsPath);
            FileSystemInfo[] fileInfos = root.GetFileSystemInfos();
            // N in the IDF formula counts every entry the directory listing returns.
            int resumesNum = fileInfos.Count();
            foreach (var fileInfo in fileInfos)
            {
                Trace.TraceInformation("当前处理:{0}", fileInfo.Name);
                StreamReader sr = new StreamReader(fileInfo.FullName);
                string resume = sr.ReadToEnd();
                sr.Close();
                // Distinct makes each term count once per file, so the tally is document
                // frequency, not total occurrences.
                IEnumerable<string> uniqueResumeTerms = WordSegmentation.ParagraphProcess(resume).Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Distinct();

                foreach (var term in uniqueResumeTerms)
                {
                    //过滤掉停用词
                    if (!stopWords.Contains(term))
                    {
                        //过滤掉单个标点符号
                        if (term.Length == 1 && char.IsPunctuation(term[0]))
                            continue;
                        // Incrementing a missing key throws KeyNotFoundException on the read,
                        // which is caught to start that term at 1.
                        try
                        {
                            tagNumInResumes[term]++;
                        }
                        catch (KeyNotFoundException)
                        {
                            tagNumInResumes[term] = 1;
                        }
                    }
                }
            }

            Dictionary<string, double> idfNum = new Dictionary<string, double>();
            foreach (var tag in tagNumInResumes)
            {
                // Example: with 100 files, a term found in 10 gets log10(10) = 1. A term found in
                // every file gets 0 and adds nothing in Scoring.
                idfNum[tag.Key] = Math.Log((double)resumesNum / tag.Value, 10);
            }
            // FileMode.Create replaces any existing table.
            using (FileStream outfile = new FileStream(idfResultDictFile, FileMode.Create))
            using (BinaryWriter writer = new BinaryWriter(outfile, Encoding.UTF8))
            {
                writer.Write(idfNum.Count);
                foreach (var kv in idfNum)
                {
                    writer.Write(kv.Key);
                    writer.Write(kv.Value);
                }
            }
        }
    }
}
