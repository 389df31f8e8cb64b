/*
 * Static helpers that turn text into token arrays or space-joined token strings.
 * GetTokensByICTCLAS and GetMultiLineTokensByICTCLAS call a remote SegmentationClient. GetTokens
 * and GetMultiLineTokens use PanGu, initialized on first use from the "PanGuConfig" app setting.
 * Short text, or text containing a long run of digits, bypasses segmentation and is split into
 * single characters. Array results are split on whitespace, then on punctuation, and empty pieces
 * are dropped; a segmenter failure is logged and yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Garlavik.SegmentationService.Client;
using System.Configuration;
using Garlavik.Logging;
using PanGu;

namespace Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer
{
	/// <summary>
	/// 文本分词组件
	/// </summary>
	public sealed class TextTokenizer
	{
		/// <summary>
		/// Set only after PanGu.Segment.Init succeeds. If Init throws, the flag stays false and the
		/// next call tries again.
		/// </summary>
		private static bool IsPanGuInitialized = false;
		/// <summary>
		/// Matches runs of characters from 一 to 龥, the CJK unified ideograph range.
		/// </summary>
		private static Regex ChineseRegex = new Regex(@"[一-龥]+", RegexOptions.Compiled);

		/// <summary>
		/// 获取Token
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static string[] GetTokensByICTCLAS(string content)
		{
			// Null, empty or whitespace-only input returns null, not an empty array.
			if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(content.Trim()))
			{
				return null;
			}
			// Input under 4 characters, or containing 5 or more consecutive digits, skips the
			// segmenter and gets one token per character, e.g. "abc" gives ["a","b","c"].
			if (content.Length < 4 || new Regex(@"\d{5,}").IsMatch(content))
			{
				return GetCharTokens(content);
			}
			
			string tokenstring = null;
			try
			{
				using (SegmentationClient segClient = new SegmentationClient())
				{
					// The client is disposed after this single call. Any exception is logged and
					// leaves tokenstring null, which returns null below.
					tokenstring = segClient.ParagraphProcess(content, 0);
				}
			}
			catch (Exception ex)
			{
				LoggerHelper.WriteException(ex);
			}
			
			if (string.IsNullOrEmpty(tokenstring))
			{
				return null;
			}

			// \s splits on each single whitespace character, so consecutive spaces produce empty
			// entries; those are filtered out at the end.
			string[] tokens = new Regex(@"\s").Split(tokenstring);

			Regex puncRegex = new Regex(@"\p{P}");
			// Punctuation splitting runs only when the whole string contains punctuation, e.g.
			// "a,b c" becomes ["a,b","c"] and then ["a","b","c"].
			if (puncRegex.IsMatch(tokenstring))
			{
				tokens = SplitStringArray(tokens);
			}
			// Drops the empty strings left by repeated whitespace and by punctuation at token
			// edges, e.g. "a," splits into ["a",""].
			return new List<string>(tokens).Where(t => !string.IsNullOrEmpty(t)).ToArray();
		}

		/// <summary>
		/// 获取Token
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static string[] GetTokens(string content)
		{
			if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(content.Trim()))
			{
				return null;
			}
			// The shortcut rule differs from GetTokensByICTCLAS. It applies to under 4 characters
			// only if Chinese characters are present, or to under 30 characters with 5+
			// consecutive digits. So "张三" is split per character, while "abc" goes to PanGu.
			if ((content.Length < 4 && ChineseRegex.IsMatch(content)) || (content.Length < 30 && new Regex(@"\d{5,}").IsMatch(content)))
			{
				return GetCharTokens(content);
			}
			
			string tokenstring = null;
			try
			{
				if (!IsPanGuInitialized)
				{					
                    // Initialization must precede the first Segment, and the config path comes
                    // from app settings.
                    PanGu.Segment.Init(ConfigurationManager.AppSettings["PanGuConfig"]);
					IsPanGuInitialized = true;
				}
				
				//segment
		        ICollection<WordInfo> words = (new PanGu.Segment()).DoSegment(content);
				
				StringBuilder sb = new StringBuilder();
				foreach (var word in words)
				{
					// Each word gets a trailing space, leaving a final empty entry after the
					// split; the filter below removes it.
					sb.Append(word.Word + " ");
				}
				tokenstring = sb.ToString();
			}
			catch (Exception ex)
			{
				LoggerHelper.WriteException(ex);
			}
			
			if (string.IsNullOrEmpty(tokenstring))
			{
				return null;
			}

			string[] tokens = new Regex(@"\s").Split(tokenstring);

			Regex puncRegex = new Regex(@"\p{P}");
			if (puncRegex.IsMatch(tokenstring))
			{
				tokens = SplitStringArray(tokens);
			}
			return new List<string>(tokens).Where(t => !string.IsNullOrEmpty(t)).ToArray();
		}

		/// <summary>
		/// 根据TokenizedString获取Token
		/// </summary>
		/// <param name="tokenstring"></param>
		/// <returns></returns>
		public static string[] GetTokenizedStringTokens(string tokenstring)
		{
			// Applies the same whitespace and punctuation splitting as the segmenter paths to text
			// that is already tokenized.
			if (string.IsNullOrEmpty(tokenstring) || string.IsNullOrEmpty(tokenstring.Trim()))
			{
				return null;
			}

			string[] tokens = new Regex(@"\s").Split(tokenstring);

			Regex puncRegex = new Regex(@"\p{P}");
			if (puncRegex.IsMatch(tokenstring))
			{
				tokens = SplitStringArray(tokens);
			}
			return new List<string>(tokens).Where(t => !string.IsNullOrEmpty(t)).ToArray();		
		}

		/// <summary>
		/// 获取Token字符串使用空格分隔
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static string GetCharTokensString(string content)
		{
			if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(content.Trim()))
			{
				return null;
			}

			// Uses the same rule as GetTokensByICTCLAS. Text that does not qualify is returned
			// unchanged, not segmented, while "abc" becomes "a b c".
			if (content.Length < 4 || new Regex(@"\d{5,}").IsMatch(content))
			{
				string[] tokens = GetCharTokens(content);
				string tokenString = string.Empty;
				for (int i = 0; i < tokens.Count(); i++)
				{
					tokenString += tokens[i] + " ";
				}
				// Removes the trailing space the loop adds after the last character.
				return tokenString.TrimEnd();
			}

			return content;
		}

		/// <summary>
		/// 获取Token，换行隔断
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static string GetMultiLineTokensByICTCLAS(string content)
		{
			// Has no short-text shortcut and no splitting. Returns the raw segmenter string, or
			// null if the call failed.
			if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(content.Trim()))
			{
				return null;
			}
			
			string tokenstring = null;
			try
			{
				using (SegmentationClient segClient = new SegmentationClient())
				{
					tokenstring = segClient.ParagraphProcess(content, 0);
				}
			}
			catch (Exception ex)
			{
				LoggerHelper.WriteException(ex);
			}
			
			return tokenstring;
		}

		/// <summary>
		/// 获取Token，换行隔断
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		public static string GetMultiLineTokens(string content)
		{
			if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(content.Trim()))
			{
				return null;
			}
			
			string tokenstring = null;
			try
			{
				if (!IsPanGuInitialized)
				{
                    PanGu.Segment.Init(ConfigurationManager.AppSettings["PanGuConfig"]);
					IsPanGuInitialized = true;
				}

				//segment
		        ICollection<WordInfo> words = (new PanGu.Segment()).DoSegment(content);
				
				StringBuilder sb = new StringBuilder();
				foreach (var word in words)
				{
					sb.Append(word.Word + " ");
				}
				tokenstring = sb.ToString();
			}
			catch (Exception ex)
			{
				LoggerHelper.WriteException(ex);
			}
			
			// Returns the PanGu words joined by spaces, including a trailing space, or null after
			// a logged failure.
			return tokenstring;
		}

		/// <summary>
		/// 将分好的词语打散成词组
		/// </summary>
		/// <param name="tokens"></param>
		/// <returns></returns>
		private static string[] SplitStringArray(string[] tokens)
		{
			if (tokens == null)
			{
				return null;
			}
			IList<string> retStringTokenList = new List<string>();
			Regex puncRegex = new Regex(@"\p{P}");
			foreach (string token in tokens)
			{
				// Tokens without punctuation pass through unchanged. Others are replaced by the
				// pieces between their punctuation marks.
				if (puncRegex.IsMatch(token))
				{
					var splitedToken = SplitStringByPunctuation(token);
					if (splitedToken != null)
					{
						foreach (var tokenItem in splitedToken)
						{
							retStringTokenList.Add(tokenItem);
						}
					}
				}
				else
				{
					retStringTokenList.Add(token);
				}
			}
			return retStringTokenList.ToArray();
		}

		/// <summary>
		/// 将词语按标点符号拆分
		/// </summary>
		/// <param name="token"></param>
		/// <returns></returns>
		private static string[] SplitStringByPunctuation(string token)
		{
			if (token == null)
			{
				return null;
			}
			Regex puncRegex = new Regex(@"\p{P}");
			// Split drops the punctuation itself, and edge punctuation yields empty pieces, e.g.
			// "(a)" gives ["","a",""].
			var tokenItems = puncRegex.Split(token);
			return tokenItems;
		}

		/// <summary>
		/// 根据Tokens String获取Tokens String[]
		/// </summary>
		/// <param name="tokensString"></param>
		/// <returns></returns>
		public static string[] GetTokensFromString(string tokensString)
		{
			// This method has no null check, so null input makes Regex.Split throw
			// ArgumentNullException.
			string[] tokens = new Regex(@"\s").Split(tokensString);

			Regex puncRegex = new Regex(@"\p{P}");
			if (puncRegex.IsMatch(tokensString))
			{
				tokens = SplitStringArray(tokens);
			}
			return new List<string>(tokens).Where(t => !string.IsNullOrEmpty(t)).ToArray();
		}

		/// <summary>
		/// 对中文字符串进行单字分词
		/// </summary>
		/// <param name="content"></param>
		/// <returns></returns>
		private static string[] GetCharTokens(string content)
		{
			if (string.IsNullOrEmpty(content))
			{
				return null;
			}

			// Every UTF-16 char becomes its own token, whitespace included, e.g. "a b" gives
			// ["a"," ","b"].
			var chars = content.ToCharArray();
			IList<string> charList = new List<string>();
			foreach (var ch in chars)
			{	
				charList.Add(new string(new char[] { ch }));
			}
			
			return charList.ToArray();
		}
	}
}
