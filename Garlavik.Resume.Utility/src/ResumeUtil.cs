/*
 * Turns field dictionaries into Solr add-XML for posting over HTTP, queries the search service for
 * a resume's duplicates and similar resumes, and caches university ranks. GenerateXML builds one
 * doc per dictionary through GenerateDocXML and GenerateFieldElement, and its string is the body
 * WebPost or WebPostThread send as text/xml. The static constructor reads the duplicate key fields
 * and the response-logging switch once, before any member runs. GetDuplicates and GetSimilar first
 * load the resume with GetResumeById, then turn its field values into filters for a second query.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System.Text.RegularExpressions;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Web.Security;
using System.Web;
using System.Threading;
using System.Collections.Specialized;
using Garlavik.Collections;
using Garlavik.Daldezo.Services.Clients.ResumeSearching;
using Garlavik.Category.Caching;
using Garlavik.Category.Model;

namespace Garlavik.Resume.Utility
{
    public static class ResumeUtil
    {
        /// <summary>
        /// Rank cache keyed by rank_id, then university id; created lazily and filled one rank_id
        /// at a time by GetUniversityRank, and only read or written while universityLock is held.
        /// </summary>
        private static Dictionary<int, Dictionary<int, int>> universityRank = null;
        private static object hostLock = new object();
        private static object universityLock = new object();

        /// <summary>
        /// Field names GetDuplicates copies from the source resume into its query; fixed by the
        /// static constructor.
        /// </summary>
        private static readonly string[] keyFields = null;

        /// <summary>
        /// When true, WebPost reads and traces the response body; otherwise it only fetches and
        /// closes the response.
        /// </summary>
        private static readonly bool bGetResponseAfterWebPost = false;

        /// <summary>
        /// \p{C} covers control, format, private-use, unassigned and surrogate characters, so tabs
        /// and newlines become spaces and a character outside the BMP becomes two spaces.
        /// </summary>
        private static readonly Regex ctlRegex = new Regex(@"\p{C}", RegexOptions.Compiled);

        /// <summary>
        /// Dictionary key whose value becomes an attribute on the doc element instead of a field.
        /// </summary>
        public static readonly string SolrBoostAttrName = @"boost";

        /// <summary>
        /// Dictionary key marking a partial update; its value must be exactly "true" or the whole
        /// doc is dropped.
        /// </summary>
        public static readonly string DocForUpdatedFlagName = @"_DocForUpdated";

        static ResumeUtil()
        {
            try
            {
                // A missing setting makes Split throw on null, which lands in the fallback below.
                // Empty entries are dropped, so "age,,major" gives two fields and an empty setting
                // gives none, leaving GetDuplicates filtering by employer only.
                keyFields = ConfigurationManager.AppSettings[@"duplicate_fields"].Split(@",".ToCharArray(),
                                                                                         StringSplitOptions.
                                                                                             RemoveEmptyEntries);
            }
            catch (Exception)
            {
                keyFields = new[] { "gender", "age", "edu_level", "work_exp", "university", "major", "recent_employer" };
            }

            try
            {
                // bool.Parse accepts only true or false, in any case. Any other text throws and
                // the catch keeps the switch off.
                string getResponseAfterWebPost = ConfigurationManager.AppSettings["get_response_after_webpost"];
                if (!string.IsNullOrWhiteSpace(getResponseAfterWebPost))
                {
                    bGetResponseAfterWebPost = bool.Parse(getResponseAfterWebPost);
                }
            }
            catch (Exception)
            {
                bGetResponseAfterWebPost = false;
            }

            // Process-wide: every later HttpWebRequest sends its body at once instead of first
            // waiting for a 100 Continue reply.
            ServicePointManager.Expect100Continue = false;
        }


        /// <summary>
        /// Builds one field element with the value in a CDATA section. For updates it adds
        /// update="set", and a null value becomes null="true" with no content, so the stored field
        /// is cleared rather than set.
        /// </summary>
        private static XmlElement GenerateFieldElement(string key, string value, bool bDocForUpdated, XmlDocument xmlDocument)
        {
            XmlElement ele = xmlDocument.CreateElement(@"field");
            ele.SetAttribute(@"name", key);
            if (bDocForUpdated)
            {
                ele.SetAttribute(@"update", @"set");
                if (value == null)
                {
                    ele.SetAttribute(@"null", @"true");
                }
                else
                {
                    ele.AppendChild(xmlDocument.CreateCDataSection(value));
                }
            }
            else
            {
                ele.AppendChild(xmlDocument.CreateCDataSection(value));
            }
            return ele;
        }

        /// <summary>
        /// Returns null when the update flag is present but not exactly "true"; GenerateXML then
        /// omits this doc. Null or empty values and the two control keys yield no field. A key
        /// starting with mv_ is split on commas into repeated fields named without the prefix, e.g.
        /// "mv_skill" = "c#,,java" gives two skill fields, c# and java.
        /// </summary>
        private static XmlElement GenerateDocXML(Dictionary<string, string> doc, XmlDocument xmlDocument)
        {
            bool isDocForUpdated = false;
            if (doc.ContainsKey(DocForUpdatedFlagName))
            {
                if (!("true".Equals(doc[DocForUpdatedFlagName])))
                {
                    Trace.TraceError(DocForUpdatedFlagName + " Flag must set to true");
                    return null;
                }
                isDocForUpdated = true;
            }
            XmlElement docEle = xmlDocument.CreateElement(@"doc");
            if (doc.ContainsKey(SolrBoostAttrName))
            {
                docEle.SetAttribute(SolrBoostAttrName, doc[SolrBoostAttrName]);
            }

            LinkedList<XmlElement> list = new LinkedList<XmlElement>();
            foreach (var kvp in doc)
            {
                if (kvp.Value != null && kvp.Value != "" && kvp.Key != SolrBoostAttrName && kvp.Key != DocForUpdatedFlagName)
                {
                    if (kvp.Key.StartsWith("mv_"))
                    {
                        var key = kvp.Key.Substring(3);
                        string[] strs = kvp.Value.Split(@",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        foreach (string str in strs)
                        {
                            var field1 = GenerateFieldElement(key, str, isDocForUpdated, xmlDocument);
                            list.AddLast(field1);
                        }
                    }
                    else
                    {
                        var field = GenerateFieldElement(kvp.Key, kvp.Value, isDocForUpdated, xmlDocument);
                        list.AddLast(field);
                    }
                }
            }
            foreach (var field in list)
            {
                docEle.AppendChild(field);
            }
            return docEle;
        }

        /// <summary>
        /// Returns the serialized add element with one doc per accepted dictionary, or just an
        /// empty add element for an empty list. Any exception while serializing or cleaning is
        /// traced and an empty string is returned instead.
        /// </summary>
        public static string GenerateXML(List<Dictionary<string, string>> docs)
        {
            XmlDocument xmlDocument = new XmlDocument();
            XmlElement addEle = xmlDocument.CreateElement(@"add");
            xmlDocument.AppendChild(addEle);
            foreach (var kvp in docs)
            {
                XmlElement docEle = GenerateDocXML(kvp, xmlDocument);
                if (docEle != null)
                {
                    addEle.AppendChild(docEle);
                }
            }
            string strRes = @"";
            try
            {
                string content = xmlDocument.OuterXml;
                strRes = ctlRegex.Replace(content, @" ");
            }
            catch (Exception e)
            {
                Trace.TraceError(e.Message);
                Trace.TraceError(e.StackTrace);
            }
            return strRes;
        }

        /// <summary>
        /// Returns false on any failure, including timeouts after 60 s. The response body is read
        /// only when get_response_after_webpost is true; otherwise the response is just closed.
        /// </summary>
        public static bool WebPost(string url, string stringToPost)
        {
            try
            {
                byte[] bytesToPost = Encoding.UTF8.GetBytes(stringToPost);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Timeout = 60000;
                webRequest.Method = @"POST";
                webRequest.ContentType = @"text/xml";
                webRequest.ContentLength = bytesToPost.Length;
                using (Stream reqStream = webRequest.GetRequestStream())
                {
                    reqStream.Write(bytesToPost, 0, bytesToPost.Length);
                    reqStream.Close();
                }
                if (bGetResponseAfterWebPost)
                {
                    using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
                    {
                        using (StreamReader read = new StreamReader(webResponse.GetResponseStream()))
                        {
                            string strSolrLog = read.ReadToEnd();
                            Trace.TraceInformation(string.Format(@"Res From:[{0}]:
{1}", url, strSolrLog));
                        }
                    }
                }
                else
                {
                    // GetResponse still runs so the request completes and an error status throws
                    // into the catch, giving false; disposing releases the connection.
                    using (WebResponse webResponse = webRequest.GetResponse())
                    {
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                Trace.TraceError(string.Format(@"url:[{0}]:{1}", url, e.Message));
                Trace.TraceError(e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Takes object so it can be a thread start routine; obj must be a string array holding the
        /// url first and the body second. Nothing is returned: any failure, a bad cast included, is
        /// only traced.
        /// </summary>
        public static void WebPostThread(object obj)
        {
            Stream reqStream = null;
            try
            {
                string[] args = (string[])obj;
                var url = args[0];
                var stringToPost = args[1];

                byte[] bytesToPost = Encoding.UTF8.GetBytes(stringToPost);
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(url);
                // Far longer than WebPost's limit, since the caller's thread is not the one
                // waiting.
                webRequest.Timeout = 7 * 60000; //7 min
                webRequest.Method = @"POST";
                webRequest.ContentType = @"text/xml";
                webRequest.ContentLength = bytesToPost.Length;
                // Kept in a variable declared outside try so the finally block can close it when
                // Write or GetResponse throws.
                reqStream = webRequest.GetRequestStream();
                reqStream.Write(bytesToPost, 0, bytesToPost.Length);
                reqStream.Close();
                using (WebResponse webResponse = webRequest.GetResponse())
                {
                }
            }
            catch (Exception e)
            {
                Trace.TraceError(@"{0}
{1}", e.Message, e.StackTrace);
            }
            finally
            {
                if (reqStream != null)
                {
                    reqStream.Close();
                }
            }
        }

        /// <summary>
        /// WebClient whose requests use a timeout in seconds from solr_time_out, default 30. The
        /// flag and value are static, so the setting is read on the first request of any instance
        /// and shared by all; a missing or non-numeric setting leaves the current value.
        /// </summary>
        internal class MyWebClient : WebClient
        {
            private static bool inited = false;
            private static double timeout = 30;
            private void Init()
            {
                try
                {
                    timeout = double.Parse(ConfigurationManager.AppSettings["solr_time_out"]);
                }
                catch (Exception)
                { }
                inited = true;
            }
            protected override WebRequest GetWebRequest(Uri address)
            {
                if (!inited)
                {
                    Init();
                    inited = true;
                }
                HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(address);
                // Seconds to milliseconds for both the whole-request and per-read limits, e.g. 2.5
                // gives 2500.
                request.Timeout = (int)(1000 * timeout);
                request.ReadWriteTimeout = (int)(1000 * timeout);
                return request;
            }
        }

        /// <summary>
        /// Joins url and queryString with "?" as given, so queryString must already be encoded and
        /// url should carry no query of its own. Network and HTTP errors from DownloadString reach
        /// the caller.
        /// </summary>
        public static string WebGet(string url, string queryString)
        {
            MyWebClient client = new MyWebClient();
            client.Encoding = Encoding.UTF8;
            url = string.Format("{0}?{1}", url, queryString);
            Trace.TraceInformation("WebGet For:{0}", url);
            string res = client.DownloadString(url);
            client.Dispose();
            Trace.TraceInformation("WebGet Done:{0}", url);
            return res;
        }

        /// <summary>
        /// Group 1 is everything after the first digit of the match, so replacing the match with it
        /// drops that digit, e.g. a name ending 12345000_1.html becomes 1234000_1.html.
        /// </summary>
        private static readonly Regex zhaopinRegex = new Regex(@"\d(000_\d.html)$", RegexOptions.Compiled);
        /// <summary>
        /// Lowercases the input and, for the checked host, applies the file-name rewrite above, so
        /// differing spellings map to one id. The result is the 32-character uppercase hexadecimal
        /// MD5 of that string; a null input throws.
        /// </summary>
        public static string GenerateId(string str)
        {
            string tmp = str.ToLower();
            if (tmp.Contains("zhaopin.com") && zhaopinRegex.IsMatch(tmp))
            {
                tmp = zhaopinRegex.Replace(tmp, (m) => m.Groups[1].Value);
            }
            return FormsAuthentication.HashPasswordForStoringInConfigFile(tmp, "MD5");
        }
        /// <summary>
        /// Any value not later than exactly 100 years before now, DateTime.MinValue included, is
        /// replaced by the fixed fallback date below; later values pass through unchanged.
        /// </summary>
        public static DateTime GetNormalDateTime(DateTime dt)
        {
            if (dt.CompareTo(DateTime.Now.AddYears(-100)) > 0)
            {
                return dt;
            }
            return new DateTime(1900, 1, 1);
        }

        /// <summary>
        /// Returns the rank of a university within ranking rank_id, or -1 when it is not listed.
        /// The first call for a rank_id reaches the catch, loads the whole list from the category
        /// cache and stores it even if empty, so that list is never loaded again. The load runs
        /// inside the lock, so concurrent callers wait for it. If a university appears twice, the
        /// later entry wins.
        /// </summary>
        public static int GetUniversityRank(int university_id, int rank_id)
        {
            int rank;

            lock (universityLock)
            {
                if (universityRank == null)
                {
                    universityRank = new Dictionary<int, Dictionary<int, int>>();
                }
                Dictionary<int, int> rankOfRank = null;
                try
                {
                    rankOfRank = universityRank[rank_id];
                }
                catch (KeyNotFoundException)
                {
                    rankOfRank = new Dictionary<int, int>();
                    var rankOfRankArray = Garlavik.Category.Caching.UniversityRank.GetUniversityRank(rank_id);
                    foreach (Garlavik.Category.Model.UniversityRank item in rankOfRankArray)
                    {
                        rankOfRank[item.University.Id] = item.Rank;
                    }
                    universityRank[rank_id] = rankOfRank;

                }
                if (rankOfRank.ContainsKey(university_id))
                {
                    rank = rankOfRank[university_id];
                }
                else
                {
                    rank = -1;
                }
            }
            return rank;
        }

        /// <summary>
        /// Asks the search client for the doc with this id within the employer and returns it. Zero
        /// or several doc elements under result make Single throw, which is turned into null.
        /// </summary>
        private static XElement GetResumeById(string resumeId, string solrUrl, string employerId)
        {
            NameValueCollection query = new NameValueCollection();
            query.Add(@"id", resumeId);
            query.Add(@"facet", "false");
            query.Add("employer_id", employerId.ToString());
            string resumeInXml = null;
            using (var client = SearchingClientFactory.CreateEnterpriseClient())
            {
                XmlElement result = client.Query(query.NameValueCollectionToString());
                if (result != null)
                {
                    resumeInXml = result.OuterXml;
                }
            }
            XElement x = XElement.Load(new StringReader(resumeInXml));
            XElement resultElement = null;
            try
            {
                resultElement =
                    x.Descendants(@"result").Descendants(@"doc").Select((item) => { return item; }).Single();
            }
            catch (InvalidOperationException)
            {
                return null;
            }
            return resultElement;
        }

        public static string[] GetDuplicates(string resumeId, string employerId)
        {
            // Null means the source resume was not found, not that no duplicates exist.
            XElement resume = GetResumeById(resumeId, ConfigurationManager.AppSettings[@"SearchServerUrl"], employerId);
            if (resume == null)
            {
                return null;
            }
            NameValueCollection query = new NameValueCollection();
            query.Add("employer_id", employerId);
            foreach (string keyField in keyFields)
            {
                // Picks the field element named keyField; SingleOrDefault throws if two elements
                // share that name.
                XElement ele = (resume.Elements()
                                   .Where(
                                              (item) =>
                                              item.Attribute(@"name").Value == keyField))
                                              .SingleOrDefault();
                if (ele != null)
                {
                    switch (keyField)
                    {
                        case @"age":
                            // Age and work experience match within one either side, e.g. 30
                            // becomes [29,31]; int.Parse throws FormatException on a non-integer
                            // value. Other fields must match exactly.
                            query.Add(keyField, string.Format(@"[{0},{1}]", int.Parse(ele.Value) - 1, int.Parse(ele.Value) + 1));
                            break;
                        case @"work_exp":
                            query.Add(keyField, string.Format(@"[{0},{1}]", int.Parse(ele.Value) - 1, int.Parse(ele.Value) + 1));
                            break;
                        default:
                            query.Add(keyField, ele.Value);
                            break;
                    }
                }
            }
            string dupResStr = null;
            using (var client = SearchingClientFactory.CreateEnterpriseClient())
            {
                XmlElement result = client.Query(query.NameValueCollectionToString());
                if (result != null)
                {
                    dupResStr = result.OuterXml;
                }
            }
            var x = XElement.Load(new StringReader(dupResStr));
            // Single requires exactly one result element; no hits gives null rather than an empty
            // array.
            int numFound = int.Parse(x.Descendants(@"result").Single().Attribute(@"numFound").Value);
            if (numFound < 1)
            {
                return null;
            }
            // Returns the id of every doc found; the source resume's own id is not filtered out
            // here.
            return x.Descendants(@"result").Single().Descendants(@"doc").Elements()
                .Where((item) => { return item.Attribute(@"name").Value == @"id"; })
                .Select((item) => { return item.Value; }).ToArray();
        }

        /// <summary>
        /// Runs the morelikethis handler for resumeId, narrowed by exact location and education
        /// filters and by work experience and salary ranges. Returns the ids of matches other than
        /// resumeId, or null when the source is missing or nothing matches.
        /// </summary>
        public static string[] GetSimilar(string resumeId, string employerId)
        {
            XElement resume = GetResumeById(resumeId, ConfigurationManager.AppSettings[@"SearchServerUrl"], employerId);
            if (resume == null)
            {
                return null;
            }
            NameValueCollection query = new NameValueCollection();
            query.Add(@"qt", @"morelikethis");
            query.Add(@"q", "id:" + resumeId);

            // Local list that hides the configured keyFields inside this method.
            string[] keyFields = @"current_location,expected_location,edu_level,work_exp,expected_salary".Split(@",".ToCharArray());
            foreach (string keyField in keyFields)
            {
                XElement ele = (resume.Elements()
                                   .Where(
                                              (item) =>
                                              item.Attribute(@"name").Value == keyField))
                                              .SingleOrDefault();
                if (ele != null)
                {
                    string val = ele.Value;
                    switch (keyField)
                    {
                        case @"work_exp":
                            var x = int.Parse(val);
                            // Two years either side, e.g. 5 becomes [3,7].
                            val = string.Format(@"[{0},{1}]", x - 2, x + 2);
                            break;
                        case @"expected_salary":
                            var y = int.Parse(val);
                            // Bounds are truncated toward zero, e.g. 5000 gives [3500,6500] and
                            // 4999 gives [3499,6498].
                            val = string.Format(@"[{0},{1}]", (int)(y * 0.7), (int)(y * 1.3));
                            break;
                        default:
                            break;
                    }
                    query.Add(keyField, val);
                }
            }

            string dupResStr = null;

            using (var client = SearchingClientFactory.CreateEnterpriseClient())
            {
                XmlElement result = client.Query(query.NameValueCollectionToString());
                if (result != null)
                {
                    dupResStr = result.OuterXml;
                }
            }
            var xx = XElement.Load(new StringReader(dupResStr));

            // Filters to the result element named response, the one holding the matches; Single
            // throws unless exactly one exists.
            var responseXE = xx.Descendants(@"result").Where(item => item.Attribute(@"name").Value == @"response").Single();

            int numFound = int.Parse(responseXE.Attribute("numFound").Value);
            if (numFound <= 0)
            {
                return null;
            }

            return responseXE.Descendants("doc").Elements().
                Where((item) => (item.Attribute(@"name").Value == @"id" && item.Value != resumeId)).Select((item) => (item.Value)).ToArray();
        }

        /// <summary>
        /// Search-index id format, e.g. employer 12 and resume 345 give "12_345".
        /// </summary>
        public static string GetSolrIDByEmployerAndResumeId(int employerId, int resumeId)
        {
            return string.Format(@"{0}_{1}", employerId, resumeId);
        }

        /// <summary>
        /// Reverse of the method above, e.g. "12_345" gives ["12","345"]; every underscore splits,
        /// and null or empty input gives null.
        /// </summary>
        public static string[] GetEmployerAndResumeIdBySolrId(string solrID)
        {
            if (!string.IsNullOrEmpty(solrID))
            {
                return solrID.Split(new char[] { '_' });
            }
            return null;
        }

        /// <summary>
        /// Fetches up to 1,000,000 id-only docs for the employer and returns the part after the
        /// first underscore of each id, e.g. "12_345" gives "345". An id with no underscore throws
        /// IndexOutOfRangeException; no hits gives null.
        /// </summary>
        public static string[] GetAllResumeIDsInSolr(int employerId, string resumeSearchUrl)
        {
            string queryString = string.Format("fq=employer_id:{0}&start=0&rows=1000000&fl=id&wt=xml&facet=false", employerId);
            string str_item = WebGet(resumeSearchUrl, queryString);
            XElement x = XElement.Load(new StringReader(str_item));
            var responseXE = x.Descendants(@"result").Where(item => item.Attribute(@"name").Value == @"response").Single();
            int numFound = int.Parse(responseXE.Attribute("numFound").Value);
            if (numFound <= 0)
            {
                return null;
            }

            return responseXE.Descendants("doc").Elements().
                Where((item) => (item.Attribute(@"name").Value == @"id")).Select((item) => (item.Value.Split('_')[1])).ToArray();
        }

        public static int GetResumeNumInSolr(int employerId, string resumeSearchUrl)
        {
            // rows=0 makes the response carry only the numFound count and no docs.
            string queryString = string.Format("fq=employer_id:{0}&start=0&rows=0&fl=id&wt=xml&facet=false", employerId);
            string str_item = WebGet(resumeSearchUrl, queryString);
            XElement x = XElement.Load(new StringReader(str_item));
            var responseXE = x.Descendants(@"result").Where(item => item.Attribute(@"name").Value == @"response").Single();
            int numFound = int.Parse(responseXE.Attribute("numFound").Value);
            return numFound;
        }
    }
}
