/*
 * Writes diagnostic text dumps of phrase field probabilities and matched ranges to fixed-name
 * files in the application's base directory, replacing any earlier dump. Each public method builds
 * the whole report in a StringBuilder and hands it to OutputToFile. Phrase content is padded to 40
 * characters and field names to 25 so the columns line up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Daldezo.ResumeParse.ResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.ParseModel;
using System.IO;
using Daldezo.ResumeParse.Service.Common;

namespace Daldezo.ResumeParse.ResumeParser.Helper
{
    class OutputHelper
    {

        public static void OutputPhraseFieldProbability(Text text)
        {
            StringBuilder sb = new StringBuilder();

            var phraseList = text.ToPhraseList();
            int i = 0;
            foreach (var item in phraseList)
            {
                // Reports the first entry of FieldProbabilityDic in its enumeration order, beside
                // the phrase's position in text.ToPhraseList(). An empty dictionary makes First()
                // throw.
                sb.AppendLine(string.Format("{0} : {1}\t {2}\t {3}",
                    i++,
                    GetLenghWiseString(item.Content, 40),
                    GetLenghWiseString(item.FieldProbabilityDic.First().Key,25),
                    item.FieldProbabilityDic.First().Value));
            }

            OutputToFile(sb.ToString(), "PhraseFieldProbability.txt");
        }

        public static void OutputPhraseFieldProbability(Text text,int topFieldCount)
        {
            StringBuilder sb = new StringBuilder();

            var phraseList = text.ToPhraseList();
            int i = 0;
            foreach (var item in phraseList)
            {
                sb.AppendLine(string.Format("{0} : {1}\t ",i++,GetLenghWiseString(item.Content, 40)));
                // Skip(j).First() throws once topFieldCount exceeds the phrase's number of field
                // entries. These entries use Append, so they share a line with the next phrase's
                // header.
                for (int j = 0; j < topFieldCount; j++)
                {
                    var itemProb = item.FieldProbabilityDic.Skip(j).First();
                    sb.Append(string.Format("{0} : {1}\t",
                        GetLenghWiseString(itemProb.Key,25),
                        itemProb.Value));
                } 
            }

            OutputToFile(sb.ToString(), "PhraseTopFieldProbability.txt");
        }

        public static void OutputRangeFieldProbability(Text text, LinkedList<PeakMatchRange> linkedRangeList)
        {
            StringBuilder sb = new StringBuilder();
            var phraseList = text.ToPhraseList();
            foreach (var item in linkedRangeList)
            {
                // The header names the parent range's paragraph and index span, prefixed with
                // "Confirmed " when the range state is Confirmed.
                sb.AppendLine(string.Format("{0} Group: {1}   {2}-{3}",
                    item.State == RangeState.Confirmed ? "Confirmed " : string.Empty,
                    item.Parent.ParagraphName,
                    item.Parent.MinIndex,
                    item.Parent.MaxIndex));

                sb.AppendLine(string.Format("{0}\t integrity: {1} \t duplicate : {2}  d/i : {3}",
                    item.ParagraphName,
                    item.Integrity,
                    item.DuplicateMeasure,
                    item.DuplicateMeasure / item.Integrity));

                // MinIndex and MaxIndex are inclusive and index into text.ToPhraseList(), so both
                // must fall within that list.
                for (int i = item.MinIndex; i <= item.MaxIndex; i++)
                {
                    sb.AppendLine(string.Format("{0} : {1}\t {2}\t {3}",
                        i,
                        GetLenghWiseString(phraseList[i].Content, 40),
                        GetLenghWiseString(phraseList[i].FieldProbabilityDic.First().Key, 25),
                        phraseList[i].FieldProbabilityDic.First().Value));
                }
                // Two blank lines separate each range's block.
                sb.AppendLine();
                sb.AppendLine();
            }

            OutputToFile(sb.ToString(), "RangePhraseFieldProbability.txt");
        }

        private static string GetLenghWiseString(string content, int minLength)
        {
            // Right-pads with spaces to minLength; null strings and strings already long enough
            // come back unchanged. For example, ("abc", 5) gives "abc  ".
            if (content == null || content.Length >= minLength)
            {
                return content;
            }

            string s = content;
            for (int i = 0; i < minLength - content.Length; i++)
            {
                s += " ";
            }

            return s;
        }

        private static void OutputToFile(string content, string filename)
        {
            string file = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, filename);
            try
            {
                // FileMode.CreateNew throws if the file already exists, so any earlier dump is
                // deleted first.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }

                StreamWriter sw = new StreamWriter(new FileStream(file, FileMode.CreateNew));
                sw.WriteLine(content);
                sw.Close();
            }
            catch (IOException ex)
            {
                // Only IOException is logged and swallowed; other exceptions, such as
                // UnauthorizedAccessException, reach the caller.
                LogHelper.AddLog(ex);
            }
        }


    }
}
