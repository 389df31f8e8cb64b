/*
 * Gives the builder one static method for each member read, member write, string test, regex step,
 * setting lookup and count it uses. Most take object and return object, bool, int or double. Each
 * method casts its arguments and does a single thing, keeping no state, so the calls can come in
 * any order. A null model target passes the cast and then throws NullReferenceException at the
 * member access. A null value passes a (string) or reference cast unchanged, which lets a setter
 * clear a field. Text tests lean on TextPhraseMarker and RegexHelper, and settings come from
 * ConfigurationManager.AppSettings.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Text;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.NewResumeParser.Helper;
using Daldezo.ResumeParse.PhraseMarker;
using Garlavik.Logging;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    /// <summary>
    /// The one-line accessors the builder calls by name: each reads or writes one member of the
    /// resume model, a phrase, a range, a string or a setting. Like the builder's other
    /// accessors they take object and cast, so a wrong type throws InvalidCastException.
    /// </summary>
    internal partial class BackTrackingResumeBuilder
    {
        // The resume and its sections
        internal static object GetPersonalInfo(object value) => ((AnalyseRawResume)value).PersonalInfomation;
        /// <summary>
        /// Replaces the whole personal-information view model. A null value passes the cast,
        /// leaving the resume with no personal information.
        /// </summary>
        internal static void SetPersonalInfo(object target, object value) => ((AnalyseRawResume)target).PersonalInfomation = (BaseInfoViewModel)value;
        /// <summary>
        /// The additional-information view model is swapped as a whole in the same way. Its raw
        /// half is then reached through GetAddInfo.
        /// </summary>
        internal static object GetAdditionalInformation(object value) => ((AnalyseRawResume)value).AdditionalInformation;
        internal static void SetAdditionalInformation(object target, object value) => ((AnalyseRawResume)target).AdditionalInformation = (AditionalInfomationViewModel)value;
        /// <summary>
        /// Counts every entry of the education dictionary, including entries whose value is null.
        /// The count can therefore exceed the number of usable education records.
        /// </summary>
        internal static int GetEduInfoCount(object educations) => ((Dictionary<int, EduInfoViewModel>)educations).Count;
        /// <summary>
        /// BaseInfoViewModel keeps the raw values (BaseInfo, a RawPersonalInformation) and the key
        /// labels (KeyBase, a KeytPersonalInformation) side by side. These four accessors reach
        /// either half.
        /// </summary>
        internal static object GetBaseInfo(object value) => ((BaseInfoViewModel)value).BaseInfo;
        internal static void SetBaseInfo(object target, object value) => ((BaseInfoViewModel)target).BaseInfo = (RawPersonalInformation)value;
        internal static object GetKeyBase(object value) => ((BaseInfoViewModel)value).KeyBase;
        internal static void SetKeyBase(object target, object value) => ((BaseInfoViewModel)target).KeyBase = (KeytPersonalInformation)value;
        /// <summary>
        /// The career view model only has setters. CareerInfo takes the raw values and CareerKey
        /// the labels, each written by its own call.
        /// </summary>
        internal static void SetCareerInfo(object target, object value) => ((CareerIntensionViewModel)target).CareerInfo = (RawCareerIntension)value;
        internal static void SetCareerKey(object target, object value) => ((CareerIntensionViewModel)target).CareerKey = (KeyCareerIntension)value;
        /// <summary>
        /// AddInfo is the RawAdditionalInformation whose SelfAssessment the next pair reads and
        /// writes as a plain string.
        /// </summary>
        internal static object GetAddInfo(object value) => ((AditionalInfomationViewModel)value).AddInfo;
        internal static void SetAddInfo(object target, object value) => ((AditionalInfomationViewModel)target).AddInfo = (RawAdditionalInformation)value;
        internal static void SetAddKey(object target, object value) => ((AditionalInfomationViewModel)target).AddKey = (KeyAdditionalInformation)value;
        internal static object GetSelfAssessment(object value) => ((RawAdditionalInformation)value).SelfAssessment;
        internal static void SetSelfAssessment(object target, object value) => ((RawAdditionalInformation)target).SelfAssessment = (string)value;
        /// <summary>
        /// EduInfo and KeyEduInfo pair the raw education values with their labels. Only the raw
        /// half has a getter.
        /// </summary>
        internal static object GetEduInfo(object value) => ((EduInfoViewModel)value).EduInfo;
        internal static void SetEduInfo(object target, object value) => ((EduInfoViewModel)target).EduInfo = (RawEducation)value;
        internal static void SetKeyEduInfo(object target, object value) => ((EduInfoViewModel)target).KeyEduInfo = (KeyEducation)value;
        /// <summary>
        /// Work experience is reached through the lower-case fields workExpInfo and workExpKey.
        /// Both are read-only, since no setter for them appears alongside.
        /// </summary>
        internal static object GetWorkExpInfo(object value) => ((WorkExperienceViewModel)value).workExpInfo;
        internal static object GetWorkExpKey(object value) => ((WorkExperienceViewModel)value).workExpKey;

        // Personal information: raw values
        internal static object GetPersonalName(object value) => ((RawPersonalInformation)value).Name;
        /// <summary>
        /// Raw getters hand back the property as object, so a caller casts it to string before
        /// comparing or measuring it. The string helpers further down do that cast for them.
        /// </summary>
        internal static object GetPersonalPhone(object value) => ((RawPersonalInformation)value).Phone;
        internal static object GetPersonalEmail(object value) => ((RawPersonalInformation)value).Email;
        internal static object GetPersonalAge(object value) => ((RawPersonalInformation)value).Age;
        internal static object GetPersonalGender(object value) => ((RawPersonalInformation)value).Gender;
        internal static object GetPersonalBirthDate(object value) => ((RawPersonalInformation)value).DateOfBirth;
        internal static object GetPersonalHuKou(object value) => ((RawPersonalInformation)value).HuKou;
        /// <summary>
        /// AlternativePhone is the only raw personal field with both a getter and a setter next to
        /// each other. The other raw fields either read or write.
        /// </summary>
        internal static object GetAlternativePhone(object value) => ((RawPersonalInformation)value).AlternativePhone;
        internal static void SetAlternativePhone(object target, object value) => ((RawPersonalInformation)target).AlternativePhone = (string)value;
        /// <summary>
        /// Raw setters pass the given text through unchanged. A null value clears the field,
        /// because (string)null passes the cast.
        /// </summary>
        internal static void SetRawName(object target, object value) => ((RawPersonalInformation)target).Name = (string)value;
        internal static void SetRawGender(object target, object value) => ((RawPersonalInformation)target).Gender = (string)value;
        internal static void SetRawAge(object target, object value) => ((RawPersonalInformation)target).Age = (string)value;
        internal static void SetRawDateOfBirth(object target, object value) => ((RawPersonalInformation)target).DateOfBirth = (string)value;
        internal static void SetRawMaritalStatus(object target, object value) => ((RawPersonalInformation)target).MaritalStatus = (string)value;
        internal static void SetRawAddress(object target, object value) => ((RawPersonalInformation)target).Address = (string)value;
        internal static void SetRawEmail(object target, object value) => ((RawPersonalInformation)target).Email = (string)value;
        internal static void SetRawPhone(object target, object value) => ((RawPersonalInformation)target).Phone = (string)value;
        internal static void SetRawHuKou(object target, object value) => ((RawPersonalInformation)target).HuKou = (string)value;
        internal static void SetRawHeight(object target, object value) => ((RawPersonalInformation)target).Height = (string)value;
        internal static void SetRawHomePage(object target, object value) => ((RawPersonalInformation)target).HomePage = (string)value;
        internal static void SetRawHousingRequirement(object target, object value) => ((RawPersonalInformation)target).HousingRequirement = (string)value;
        internal static void SetRawIDNumber(object target, object value) => ((RawPersonalInformation)target).IDNumber = (string)value;
        internal static void SetRawIDType(object target, object value) => ((RawPersonalInformation)target).IDType = (string)value;
        internal static void SetRawIMAccount(object target, object value) => ((RawPersonalInformation)target).IMAccount = (string)value;
        internal static void SetRawNation(object target, object value) => ((RawPersonalInformation)target).Nation = (string)value;
        internal static void SetRawNationality(object target, object value) => ((RawPersonalInformation)target).Nationality = (string)value;
        internal static void SetRawPoliticalStatus(object target, object value) => ((RawPersonalInformation)target).PoliticalStatus = (string)value;
        internal static void SetRawPostcode(object target, object value) => ((RawPersonalInformation)target).Postcode = (string)value;
        /// <summary>
        /// YearsOfWorkExperience is stored as text, and no number is parsed at this point.
        /// </summary>
        internal static void SetRawYearsOfWorkExperience(object target, object value) => ((RawPersonalInformation)target).YearsOfWorkExperience = (string)value;

        // Personal information: key labels
        internal static object GetKeyName(object value) => ((KeytPersonalInformation)value).KeyName;
        /// <summary>
        /// Key labels come in get/set pairs over KeytPersonalInformation, one pair per labelled
        /// field, each a cast and a single property access.
        /// </summary>
        internal static void SetKeyName(object target, object value) => ((KeytPersonalInformation)target).KeyName = (string)value;
        internal static object GetKeyGender(object value) => ((KeytPersonalInformation)value).KeyGender;
        internal static void SetKeyGender(object target, object value) => ((KeytPersonalInformation)target).KeyGender = (string)value;
        internal static object GetKeyAge(object value) => ((KeytPersonalInformation)value).KeyAge;
        internal static void SetKeyAge(object target, object value) => ((KeytPersonalInformation)target).KeyAge = (string)value;
        internal static object GetKeyDateOfBirth(object value) => ((KeytPersonalInformation)value).KeyDateOfBirth;
        internal static void SetKeyDateOfBirth(object target, object value) => ((KeytPersonalInformation)target).KeyDateOfBirth = (string)value;
        /// <summary>
        /// This pair maps to the property KeyMariatalStatus, whose spelling differs from the
        /// accessor names.
        /// </summary>
        internal static object GetKeyMaritalStatus(object value) => ((KeytPersonalInformation)value).KeyMariatalStatus;
        internal static void SetKeyMaritalStatus(object target, object value) => ((KeytPersonalInformation)target).KeyMariatalStatus = (string)value;
        internal static object GetKeyAddress(object value) => ((KeytPersonalInformation)value).KeyAddress;
        internal static void SetKeyAddress(object target, object value) => ((KeytPersonalInformation)target).KeyAddress = (string)value;
        internal static object GetKeyEmail(object value) => ((KeytPersonalInformation)value).KeyEmail;
        internal static void SetKeyEmail(object target, object value) => ((KeytPersonalInformation)target).KeyEmail = (string)value;
        internal static object GetKeyPhone(object value) => ((KeytPersonalInformation)value).KeyPhone;
        internal static void SetKeyPhone(object target, object value) => ((KeytPersonalInformation)target).KeyPhone = (string)value;
        /// <summary>
        /// The two sides differ here: the raw accessors use HuKou, while this pair uses the
        /// property KeyHoKou.
        /// </summary>
        internal static object GetKeyHoKou(object value) => ((KeytPersonalInformation)value).KeyHoKou;
        internal static void SetKeyHoKou(object target, object value) => ((KeytPersonalInformation)target).KeyHoKou = (string)value;
        internal static object GetKeyHeight(object value) => ((KeytPersonalInformation)value).KeyHeight;
        internal static void SetKeyHeight(object target, object value) => ((KeytPersonalInformation)target).KeyHeight = (string)value;
        internal static object GetKeyHomePage(object value) => ((KeytPersonalInformation)value).KeyHomePage;
        internal static void SetKeyHomePage(object target, object value) => ((KeytPersonalInformation)target).KeyHomePage = (string)value;
        internal static object GetKeyHousingRequirement(object value) => ((KeytPersonalInformation)value).KeyHousingRequirement;
        internal static void SetKeyHousingRequirement(object target, object value) => ((KeytPersonalInformation)target).KeyHousingRequirement = (string)value;
        internal static object GetKeyIDNumber(object value) => ((KeytPersonalInformation)value).KeyIDNumber;
        internal static void SetKeyIDNumber(object target, object value) => ((KeytPersonalInformation)target).KeyIDNumber = (string)value;
        internal static object GetKeyIDType(object value) => ((KeytPersonalInformation)value).KeyIDType;
        internal static void SetKeyIDType(object target, object value) => ((KeytPersonalInformation)target).KeyIDType = (string)value;
        internal static object GetKeyIMAccount(object value) => ((KeytPersonalInformation)value).KeyIMAccount;
        internal static void SetKeyIMAccount(object target, object value) => ((KeytPersonalInformation)target).KeyIMAccount = (string)value;
        internal static object GetKeyNation(object value) => ((KeytPersonalInformation)value).KeyNation;
        internal static void SetKeyNation(object target, object value) => ((KeytPersonalInformation)target).KeyNation = (string)value;
        internal static object GetKeyNationality(object value) => ((KeytPersonalInformation)value).KeyNationality;
        internal static void SetKeyNationality(object target, object value) => ((KeytPersonalInformation)target).KeyNationality = (string)value;
        internal static object GetKeyPoliticalStatus(object value) => ((KeytPersonalInformation)value).KeyPoliticalStatus;
        internal static void SetKeyPoliticalStatus(object target, object value) => ((KeytPersonalInformation)target).KeyPoliticalStatus = (string)value;
        internal static object GetKeyPostCode(object value) => ((KeytPersonalInformation)value).KeyPostCode;
        internal static void SetKeyPostCode(object target, object value) => ((KeytPersonalInformation)target).KeyPostCode = (string)value;
        /// <summary>
        /// This pair maps to the property KeyYearOfWorkExpeience.
        /// </summary>
        internal static object GetKeyYearOfWorkExperience(object value) => ((KeytPersonalInformation)value).KeyYearOfWorkExpeience;
        internal static void SetKeyYearOfWorkExperience(object target, object value) => ((KeytPersonalInformation)target).KeyYearOfWorkExpeience = (string)value;

        // Work experience
        internal static object GetRawJobTitle(object value) => ((RawWorkExperience)value).JobTitle;
        /// <summary>
        /// Only the job title, the report line and the two dates have raw getters. The other raw
        /// work fields can only be written through these accessors.
        /// </summary>
        internal static object GetRawDirectReportTo(object value) => ((RawWorkExperience)value).DirectReportTo;
        internal static object GetRawStartingDate(object value) => ((RawWorkExperience)value).StartingDate;
        internal static object GetRawEndingDate(object value) => ((RawWorkExperience)value).EndingDate;
        internal static void SetRawJobTitle(object target, object value) => ((RawWorkExperience)target).JobTitle = (string)value;
        internal static void SetRawCompany(object target, object value) => ((RawWorkExperience)target).Company = (string)value;
        internal static void SetRawLocation(object target, object value) => ((RawWorkExperience)target).Location = (string)value;
        /// <summary>
        /// Salary and Subordinates are kept as the text found, not as numbers.
        /// </summary>
        internal static void SetRawSalary(object target, object value) => ((RawWorkExperience)target).Salary = (string)value;
        internal static void SetRawSubordinates(object target, object value) => ((RawWorkExperience)target).Subordinates = (string)value;
        internal static void SetRawDirectReportTo(object target, object value) => ((RawWorkExperience)target).DirectReportTo = (string)value;
        internal static void SetRawStartingDate(object target, object value) => ((RawWorkExperience)target).StartingDate = (string)value;
        internal static void SetRawEndingDate(object target, object value) => ((RawWorkExperience)target).EndingDate = (string)value;
        internal static void SetRawJobDescription(object target, object value) => ((RawWorkExperience)target).JobDescription = (string)value;
        internal static void SetRawAchievement(object target, object value) => ((RawWorkExperience)target).Achievement = (string)value;
        /// <summary>
        /// Work-experience labels live on KeyWorkExperience, with a get/set pair for each labelled
        /// field.
        /// </summary>
        internal static object GetKeyJobTitle(object value) => ((KeyWorkExperience)value).KeyJobTitle;
        internal static void SetKeyJobTitle(object target, object value) => ((KeyWorkExperience)target).KeyJobTitle = (string)value;
        internal static object GetKeyCompany(object value) => ((KeyWorkExperience)value).KeyCompany;
        internal static void SetKeyCompany(object target, object value) => ((KeyWorkExperience)target).KeyCompany = (string)value;
        internal static object GetKeyLocation(object value) => ((KeyWorkExperience)value).KeyLocation;
        internal static void SetKeyLocation(object target, object value) => ((KeyWorkExperience)target).KeyLocation = (string)value;
        /// <summary>
        /// The salary and subordinate pairs map to the properties KeyMonthlysalary and
        /// KeyNumberOfSubordinate.
        /// </summary>
        internal static object GetKeyMonthlySalary(object value) => ((KeyWorkExperience)value).KeyMonthlysalary;
        internal static void SetKeyMonthlySalary(object target, object value) => ((KeyWorkExperience)target).KeyMonthlysalary = (string)value;
        internal static object GetKeyNumberOfSubordinates(object value) => ((KeyWorkExperience)value).KeyNumberOfSubordinate;
        internal static void SetKeyNumberOfSubordinates(object target, object value) => ((KeyWorkExperience)target).KeyNumberOfSubordinate = (string)value;
        internal static object GetKeyDirectReport(object value) => ((KeyWorkExperience)value).KeyDirectReport;
        internal static void SetKeyDirectReport(object target, object value) => ((KeyWorkExperience)target).KeyDirectReport = (string)value;

        // Education
        internal static object GetEducationSchool(object value) => ((RawEducation)value).School;
        internal static object GetEducationMajor(object value) => ((RawEducation)value).Major;
        internal static object GetEducationStartDate(object value) => ((RawEducation)value).StartingDate;
        internal static object GetEducationEndDate(object value) => ((RawEducation)value).EndingDate;
        internal static object GetRawDegree(object value) => ((RawEducation)value).Degree;
        internal static void SetEducationSchool(object target, object value) => ((RawEducation)target).School = (string)value;
        internal static void SetEducationMajor(object target, object value) => ((RawEducation)target).Major = (string)value;
        internal static void SetEducationDegree(object target, object value) => ((RawEducation)target).Degree = (string)value;
        internal static void SetRawEduStartingDate(object target, object value) => ((RawEducation)target).StartingDate = (string)value;
        internal static void SetRawEduEndingDate(object target, object value) => ((RawEducation)target).EndingDate = (string)value;

        // Phrases, lines, text and ranges
        internal static object GetTrimContent(object value) => ((Phrase)value).TrimContent;
        internal static object GetPhraseContent(object value) => ((Phrase)value).Content;
        internal static object GetFieldName(object value) => ((Phrase)value).FieldName;
        /// <summary>
        /// Returns the probability as an unboxed double rather than object, so it can be compared
        /// without a further cast.
        /// </summary>
        internal static double GetFieldProbability(object value) => ((Phrase)value).FieldProbability;
        /// <summary>
        /// SetAssignedField and SetAssigned each assign one property. Marking a phrase's field and
        /// its Assigned flag therefore takes both calls.
        /// </summary>
        internal static object GetAssignedField(object value) => ((Phrase)value).AssignedField;
        internal static void SetAssignedField(object target, object value) => ((Phrase)target).AssignedField = (string)value;
        internal static void SetAssigned(object phrase, bool assigned) => ((Phrase)phrase).Assigned = assigned;
        internal static bool IsPhraseAssigned(object value) => ((Phrase)value).Assigned;
        /// <summary>
        /// LineIndex and StartIndex come back as plain ints, ready for index arithmetic.
        /// </summary>
        internal static int GetPhraseLineIndex(object value) => ((Phrase)value).LineIndex;
        internal static int GetPhraseStartIndex(object value) => ((Phrase)value).StartIndex;
        /// <summary>
        /// The argument must be a List&lt;Phrase&gt; itself. Any other collection fails the cast,
        /// even if it holds phrases.
        /// </summary>
        internal static int GetPhraseCount(object phrases) => ((List<Phrase>)phrases).Count;
        internal static object GetLineContent(object value) => ((Line)value).Content;
        internal static int GetLineStartIndex(object value) => ((Line)value).StartIndex;
        internal static object GetTextContent(object value) => ((Text)value).Content;
        /// <summary>
        /// MinIndex and MaxIndex are read and written independently. Nothing here checks that
        /// MinIndex stays at or below MaxIndex.
        /// </summary>
        internal static int GetMinIndex(object value) => ((ParagraphRange)value).MinIndex;
        internal static int GetMaxIndex(object value) => ((ParagraphRange)value).MaxIndex;
        internal static void SetMinIndex(object range, int index) => ((ParagraphRange)range).MinIndex = index;
        internal static void SetMaxIndex(object range, int index) => ((ParagraphRange)range).MaxIndex = index;
        /// <summary>
        /// GetParagraphName2 reads a ParagraphRange, while GetParagraphName reads a
        /// ParagraphTreeMatch. Passing the other of the two types fails the cast.
        /// </summary>
        internal static object GetParagraphName2(object value) => ((ParagraphRange)value).ParagraphName;
        internal static bool IsRelatedToParagraphKey(object value) => ((ParagraphRange)value).DoRelateToParagraphKey;
        internal static object GetParagraphName(object value) => ((ParagraphTreeMatch)value).ParagraphName;

        // Strings
        internal static bool StringEquals(object left, object right) => string.Equals((string)left, (string)right);
        internal static bool IsEqualString(object left, object right) => string.Equals((string)left, (string)right);
        /// <summary>
        /// Negates the same ordinal test, so null against "" counts as different.
        /// </summary>
        internal static bool IsTextDifferent(object left, object right) => !string.Equals((string)left, (string)right);
        /// <summary>
        /// string.Contains(string) compares ordinally. A null part throws ArgumentNullException,
        /// and a null text throws NullReferenceException.
        /// </summary>
        internal static bool TextContains(object text, object part) => ((string)text).Contains((string)part);
        /// <summary>
        /// EndsWith(string) compares with the current culture rather than ordinally, unlike the
        /// equality helpers above.
        /// </summary>
        internal static bool TextEndsWith(object text, object end) => ((string)text).EndsWith((string)end);
        /// <summary>
        /// For "  ", IsEmptyText is false and IsBlankText is true. Both are true for null and for
        /// "".
        /// </summary>
        internal static bool IsEmptyText(object text) => string.IsNullOrEmpty((string)text);
        internal static bool IsBlankText(object text) => string.IsNullOrWhiteSpace((string)text);
        internal static int GetTextLength(object text) => ((string)text).Length;
        /// <summary>
        /// Indexing needs 0 &lt;= index &lt; length; otherwise it throws IndexOutOfRangeException.
        /// </summary>
        internal static char GetCharAt(object text, int index) => ((string)text)[index];
        /// <summary>
        /// Takes length characters from start, so ("abcdef", 2, 3) gives "cde". If start plus
        /// length runs past the end, it throws ArgumentOutOfRangeException.
        /// </summary>
        internal static object ExtractSubstring(object text, int start, int length) => ((string)text).Substring(start, length);
        /// <summary>
        /// IndexOf(string) uses the current culture. It returns -1 when part is absent and 0 when
        /// part is empty.
        /// </summary>
        internal static int FindTextIndex(object text, string part) => ((string)text).IndexOf(part);
        /// <summary>
        /// String concatenation treats null as empty, so (null, "a") gives "a".
        /// </summary>
        internal static object ConcatStrings(object left, object right) => (string)left + (string)right;
        /// <summary>
        /// AppendLine adds Environment.NewLine after the text. A null line adds only the newline.
        /// </summary>
        internal static void AppendTextLine(StringBuilder builder, object line) => builder.AppendLine((string)line);
        internal static bool ContainsNumber(object text) => TextPhraseMarker.ContainNum((string)text);
        /// <summary>
        /// The company and school tests reduce the marker's result to whether it is non-null.
        /// </summary>
        internal static bool IsCompanyText(object text) => TextPhraseMarker.ContainCompany((string)text) != null;
        internal static bool IsSchoolText(object text) => TextPhraseMarker.ContainSchool((string)text) != null;
        /// <summary>
        /// Returns ContainSchool's result itself rather than the bool IsSchoolText derives from it.
        /// </summary>
        internal static object ContainsSchoolPhrase(object text) => TextPhraseMarker.ContainSchool((string)text);
        /// <summary>
        /// Passes ContainDegree's result back as object, unlike the bool-returning company and
        /// school tests.
        /// </summary>
        internal static object CheckContainsDegree(object text) => TextPhraseMarker.ContainDegree((string)text);
        internal static bool IsCurrencyText(object text) => RegexHelper.ISCurrency((string)text);

        // Regular expressions
        internal static bool IsMatch2(object regex, object text) => ((Regex)regex).IsMatch((string)text);
        internal static object MatchRegex(object regex, object text) => ((Regex)regex).Match((string)text);
        internal static object GetMatchGroups(object match) => ((Match)match).Groups;
        /// <summary>
        /// Group 0 is the whole match. An index with no such group yields a failed group with an
        /// empty Value instead of throwing.
        /// </summary>
        internal static object GetGroupAt(object groups, int index) => ((GroupCollection)groups)[index];
        internal static object GetCaptureValue(object group) => ((Group)group).Value;

        // Settings, counts and the rest
        internal static object GetAppSettings() => ConfigurationManager.AppSettings;
        internal static object GetSettingValue(object settings, object key) => ((NameValueCollection)settings)[(string)key];
        /// <summary>
        /// int.Parse uses the current culture and throws on bad input: ArgumentNullException for
        /// null, FormatException for non-numeric text, and OverflowException above 2147483647.
        /// </summary>
        internal static int ParseInt(object text) => int.Parse((string)text);
        /// <summary>
        /// double.Parse also uses the current culture. In a culture whose decimal separator is not
        /// a point, "0.5" can fail or parse to a different value.
        /// </summary>
        internal static double ParseDouble(object text) => double.Parse((string)text);
        internal static void LogException(Exception exception) => LoggerHelper.WriteException(exception);
        /// <summary>
        /// Each count helper takes a concrete generic type, so it compiles only for that exact
        /// element type.
        /// </summary>
        internal static int GetHashSetCount(HashSet<string> set) => set.Count;
        internal static int GetIntListCount(List<int> list) => list.Count;
        internal static int GetScoredPairCount(List<KeyValuePair<int, double>> pairs) => pairs.Count;
        internal static int GetDictionaryCount(Dictionary<int, string> dictionary) => dictionary.Count;
        /// <summary>
        /// Clear empties the list or dictionary in place, so every other reference to it sees it
        /// empty afterwards.
        /// </summary>
        internal static void ClearScores(List<KeyValuePair<int, double>> pairs) => pairs.Clear();
        internal static void ClearSectionScores(Dictionary<string, List<KeyValuePair<int, double>>> scores) => scores.Clear();
        /// <summary>
        /// Math.Abs(int.MinValue) throws OverflowException, because the positive of that value lies
        /// outside the int range.
        /// </summary>
        internal static int AbsoluteValue(int value) => Math.Abs(value);
        internal static string GetResourceString(int index) => ResumeParser.GetResourceString(index);
    }
}
