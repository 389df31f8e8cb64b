/*
 * Scores how well a resume text matches a job text as the cosine similarity of their TF-IDF
 * vectors. The static constructor runs once before first use. It loads a term-to-IDF table in the
 * layout Training.GenerateIDFResults writes and a stop-word list, and it makes sure word
 * segmentation is initialized. GetScore only reads these tables. It segments both texts, counts
 * their non-stop-word terms and weights each count by the term's IDF, so terms absent from the
 * table contribute nothing.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using Garlavik.Diagnostics;
using Garlavik.Search.Segmentation;

namespace Garlavik.Resume.Algorithm.TFIDF
{
    public class Scoring
    {
        /// <summary>
        /// A term missing from this table is left out of both the dot product and the two vector
        /// lengths.
        /// </summary>
        private static readonly Dictionary<string, double> idfDict;
        private static readonly HashSet<string> stopWords;

        /// <summary>
        /// If any step throws, the exception escapes the static constructor, and every later use of
        /// Scoring fails with a TypeInitializationException.
        /// </summary>
        static Scoring()
        {
            Timing t = Timing.Start("Scoring()");
            try
            {
                string idfResultDictFile;
                try
                {
                    idfResultDictFile = ConfigurationManager.AppSettings["idf_result_dict_file"];
                }
                catch
                {
                    throw new Exception("必须提供idf_result_dict_file配置项.");
                }

                // The layout must match the writer in Training: an Int32 entry count, then for
                // each entry a length-prefixed UTF-8 string and a double. A repeated key keeps its
                // last value.
                using (FileStream infile = new FileStream(idfResultDictFile, FileMode.Open))
                using (BinaryReader reader = new BinaryReader(infile, Encoding.UTF8))
                {
                    Dictionary<string, double> dict = new Dictionary<string, double>();
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string key = reader.ReadString();
                        dict[key] = reader.ReadDouble();
                    }
                    idfDict = dict;
                }

                string stopWordsFile;
                try
                {
                    stopWordsFile = ConfigurationManager.AppSettings["stop_words_file"];
                }
                catch
                {
                    throw new Exception("必须提供stop_words_file配置项.");
                }
                // Each line is stored exactly as read, so a line with extra spaces never matches a
                // token split on spaces.
                using (StreamReader sr = new StreamReader(stopWordsFile))
                {
                    stopWords = new HashSet<string>();
                    string line = sr.ReadLine();
                    while (line != null)
                    {
                        stopWords.Add(line);
                        line = sr.ReadLine();
                    }
                }
                
                try
                {
                    // Segmentation is shared with Training, so it is initialized only if no
                    // earlier caller has done it.
                    if (!WordSegmentation.IsInited)
                    {
                        WordSegmentation.Init();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("分词初始化发生异常: {0}\n{1}", e.Message, e.StackTrace);
                    throw e;
                }
                
            }
            catch (Exception e)
            {
                Console.WriteLine("发生未知异常: {0}\n{1}", e.Message, e.StackTrace);
                throw e;
            }
            Timing.Stop(t);
        }

        public static double GetScore(string resumeText, string jobText)
        {
            Timing t1=Timing.Start("fenci");
            // Splitting on spaces and dropping empty entries turns the segmented text into a token
            // list, which may be empty.
            string[] resumeTags = WordSegmentation.ParagraphProcess(resumeText).Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            string[] jobTags = WordSegmentation.ParagraphProcess(jobText).Split(" ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            Timing.Stop(t1);
            Dictionary<string, int> resumeTagsNumDict = new Dictionary<string, int>();
            Dictionary<string, int> jobTagsNumDict = new Dictionary<string, int>();

            Timing t2=Timing.Start("token");
            // Term frequencies are raw counts of each non-stop-word token, kept separately for the
            // two texts.
            foreach (var resumeTag in resumeTags)
            {
                if (!stopWords.Contains(resumeTag))
                {
                    if (resumeTagsNumDict.ContainsKey(resumeTag))
                    {
                        resumeTagsNumDict[resumeTag]++;
                    }
                    else
                    {
                        resumeTagsNumDict[resumeTag] = 1;
                    }
                }
            }
            foreach (var jobTag in jobTags)
            {
                if (!stopWords.Contains(jobTag))
                {
                    if (jobTagsNumDict.ContainsKey(jobTag))
                    {
                        jobTagsNumDict[jobTag]++;
                    }
                    else
                    {
                        jobTagsNumDict[jobTag] = 1;
                    }
                }
            }
            Timing.Stop(t2);
            Timing t3 = Timing.Start("numerator");
            // Only terms in both texts and in the IDF table contribute, each adding resumeCount ×
            // jobCount × idf². Example: resume "java java sql", job "java", idf(java)=0.5,
            // idf(sql)=1 gives 2 × 1 × 0.25 = 0.5.
            double numerator = 0;
            foreach (var kv in resumeTagsNumDict)
            {
                if (jobTagsNumDict.ContainsKey(kv.Key) && idfDict.ContainsKey(kv.Key))
                {
                    numerator += kv.Value * jobTagsNumDict[kv.Key] * Math.Pow(idfDict[kv.Key], 2);
                }
            }
            Timing.Stop(t3);
            Timing t4 = Timing.Start("denominator");
            // Each squared length sums (idf × count)². In the example the resume gives 1 + 1 = 2
            // and the job gives 0.25, so the denominator is √0.5 ≈ 0.707 and the score is ≈ 0.707.
            double denominator = 0;
            double resumeEachWordScore = 0;
            double jobEachWordScore = 0;
            foreach (var rt in resumeTagsNumDict.Keys)
            {
                if (idfDict.ContainsKey(rt))
                    resumeEachWordScore += Math.Pow(idfDict[rt] * resumeTagsNumDict[rt], 2);
            }

            foreach (var jt in jobTagsNumDict.Keys)
            {
                if (idfDict.ContainsKey(jt))
                    jobEachWordScore += Math.Pow(idfDict[jt] * jobTagsNumDict[jt], 2);
            }
            Timing.Stop(t4);
            denominator = Math.Sqrt(resumeEachWordScore * jobEachWordScore);
            // Zero when either text has no term with a nonzero IDF. Returning 0 here avoids 0/0 =
            // NaN. Otherwise the result lies between 0 and 1.
            if (denominator == 0)
                return 0;
            return numerator / denominator;
        }
    }
}
