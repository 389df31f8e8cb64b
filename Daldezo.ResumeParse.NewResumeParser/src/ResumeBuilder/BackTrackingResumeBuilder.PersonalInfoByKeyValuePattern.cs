/*
 * Fills a resume's personal-information record from a single paragraph that the pattern matcher
 * recognised as a block of label/value pairs. The method makes sure the resume has a personal-info
 * object with key and raw parts, finds the one paragraph match whose pattern name equals a fixed
 * resource string, and asks it for pairs of phrase indices. Each label phrase is normalised to a
 * field name and compared against a fixed list of resource strings; the first pair for a field
 * writes the trimmed value to the raw part and the trimmed label to the key part, and flags both
 * phrases as assigned with a field tag. The resume, text and tree arrive as object and are cast
 * inside, and all reads and writes go through accessor helpers of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;

using System.Runtime.CompilerServices;
using Daldezo.ResumeParse.Common.ParseModel;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    partial class BackTrackingResumeBuilder
    {
        /// <summary>
        /// resumeの個人情報に値を設定します。
        /// key: valueのパターンに一致すると解析されたパラグラフTreeMatchが一つだけ与えられたとき、ラベルとバリューの組から未設定の項目に値を設定します。
        /// <param name="resume">設定される値</param>
        /// <param name="text">
        /// 解析されたTextデータ
        /// </param>
        /// <param name="tree">パターンで解析されたtextデータのTreeMatch</param>
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        private static void AssignPersonalInfoByKeyValuePattern(object resume, object text, object tree)
        {
            // An existing personal-info object is reused, so fields filled before this call count
            // as already set and are left alone below. Only when it is missing are a new view
            // model and its key and raw parts created. The view model must be stored first,
            // because the next two lines fetch it back through GetPersonalInfo.
            if (GetPersonalInfo(resume) == null)
            {
                SetPersonalInfo(resume, new BaseInfoViewModel());
                SetKeyBase(GetPersonalInfo(resume), new KeytPersonalInformation());
                SetBaseInfo(GetPersonalInfo(resume), new RawPersonalInformation());
            }

            // Keeps only paragraph matches whose pattern name equals resource string 1710 under
            // ordinal, case-sensitive comparison. The query is lazy, so each Count() and First()
            // below runs the filter over the paragraph list again.
            IEnumerable<ParagraphTreeMatch> paragraphTreeMatchList = ((ResumeTreeMatch)tree).paragraphTreeMatchList.Where(pTree => string.Equals(DelegateCache.GetPatternName(pTree),
                                                                                              DelegateCache.GetResourceString(1710),
                                                                                              StringComparison.Ordinal));

            // No matching paragraph means there is no key/value block to read, so the resume keeps
            // only the personal-info object ensured above, possibly still empty.
            if (paragraphTreeMatchList == null || paragraphTreeMatchList.Count() == 0)
            {
                return;
            }
            // Two or more matching paragraphs also stop the method, so nothing is assigned rather
            // than picking one block; for example, three matches return here just as zero matches
            // do above.
            if (paragraphTreeMatchList.Count() != 1)
            {
                return;
            }
            // A direct cast, so an argument that is not a Text throws InvalidCastException here
            // rather than being skipped.
            var resumeText = (Text)text;
            // Each entry maps a label phrase index (the dictionary key) to its value phrase index.
            // Because keys are unique, one label phrase pairs with only one value, but several
            // different label phrases may still normalise to the same field name.
            Dictionary<int, int> labelValuePair = paragraphTreeMatchList.First().GetKeyValuePairs(resumeText.ToPhraseList());
            // The indices from the previous line are applied to this list, so both ToPhraseList
            // calls must return the phrases in the same order, or labels and values would be read
            // from the wrong positions.
            IList<Phrase> phraseList = resumeText.ToPhraseList();
            // The personal info ensured at the top is cast to BaseInfoViewModel, and every branch
            // below writes through this one object.
            var baseInfo = (BaseInfoViewModel)GetPersonalInfo(resume);

            foreach (var keyValuePair in labelValuePair)
            {
                // The label's normalised field name is compared with one resource string per
                // field. The if blocks are tested in order and each ends in continue, so at most
                // one field handles a pair, and a label matching none is skipped without being
                // flagged.
                string normalizedLabel = (string)GetFieldName(phraseList[keyValuePair.Key]);

                Phrase labelPhrase = phraseList[keyValuePair.Key];
                Phrase valuePhrase = phraseList[keyValuePair.Value];

                // 名前
                if (StringEquals(normalizedLabel, GetResourceString(708)))
                {
                    // The key-side label, not the raw value, decides whether the field is taken.
                    // Once it is set, later pairs with the same field name are skipped and their
                    // phrases stay unflagged, so the first pair reached in the dictionary's
                    // enumeration wins.
                    if (GetKeyName(GetKeyBase(baseInfo)) != null) continue;
                    // 名前のラベルは文書の前半にあるはず
                    if (keyValuePair.Key >= Math.Max(phraseList.Count * 0.6, 50d)) continue;
                    // The raw part receives the trimmed value text and the key part the trimmed
                    // label text, so the label's original wording is kept alongside the value.
                    SetRawName(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyName(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    // Both phrases are flagged as assigned. The value is tagged with resource
                    // 1228, while the label is tagged with the same resource string it was matched
                    // against, 708. Every later block follows this pattern with its own pair of
                    // resource indices.
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1228));
                    SetAssignedField(labelPhrase, GetResourceString(708));
                    continue;
                }

                // 性別
                if (StringEquals(normalizedLabel, GetResourceString(824)))
                {
                    // The first-wins rule is the same as for the name, but gender and every field
                    // after it have no position cutoff, so a matching label anywhere in the phrase
                    // list can fill them.
                    if (GetKeyGender(GetKeyBase(baseInfo)) != null) continue;
                    SetRawGender(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyGender(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1282));
                    SetAssignedField(labelPhrase, GetResourceString(824));
                    continue;
                }

                // 年齢
                if (StringEquals(normalizedLabel, GetResourceString(788)))
                {
                    if (GetKeyAge(GetKeyBase(baseInfo)) != null) continue;
                    SetRawAge(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyAge(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1258));
                    SetAssignedField(labelPhrase, GetResourceString(788));
                    continue;
                }

                // 生年月日
                if (StringEquals(normalizedLabel, GetResourceString(516)))
                {
                    // The date of birth is stored as raw trimmed text; this method does no date
                    // parsing or validation of the value.
                    if (GetKeyDateOfBirth(GetKeyBase(baseInfo)) != null) continue;
                    SetRawDateOfBirth(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyDateOfBirth(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(634));
                    SetAssignedField(labelPhrase, GetResourceString(516));
                    continue;
                }

                // 婚姻状況
                if (StringEquals(normalizedLabel, GetResourceString(1036)))
                {
                    // The value is stored exactly as trimmed, so any wording the document uses for
                    // marital status is accepted.
                    if (GetKeyMaritalStatus(GetKeyBase(baseInfo)) != null) continue;
                    SetRawMaritalStatus(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyMaritalStatus(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1446));
                    SetAssignedField(labelPhrase, GetResourceString(1036));
                    continue;
                }

                // 政治的立場
                if (StringEquals(normalizedLabel, GetResourceString(1134)))
                {
                    if (GetKeyPoliticalStatus(GetKeyBase(baseInfo)) != null) continue;
                    SetRawPoliticalStatus(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyPoliticalStatus(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1532));
                    SetAssignedField(labelPhrase, GetResourceString(1134));
                    continue;
                }

                // 住所
                if (StringEquals(normalizedLabel, GetResourceString(764)))
                {
                    // The address is taken from the single value phrase paired with the label, so
                    // only that phrase's text is stored.
                    if (GetKeyAddress(GetKeyBase(baseInfo)) != null) continue;
                    SetRawAddress(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyAddress(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1240));
                    SetAssignedField(labelPhrase, GetResourceString(764));
                    continue;
                }

                // 身分証の種類
                if (StringEquals(normalizedLabel, GetResourceString(986)))
                {
                    // ID type and ID number (the next block) are separate fields with separate key
                    // checks, so a document can fill one without the other.
                    if (GetKeyIDType(GetKeyBase(baseInfo)) != null) continue;
                    SetRawIDType(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyIDType(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1408));
                    SetAssignedField(labelPhrase, GetResourceString(986));
                    continue;
                }

                // 身分証番号
                if (StringEquals(normalizedLabel, GetResourceString(960)))
                {
                    if (GetKeyIDNumber(GetKeyBase(baseInfo)) != null) continue;
                    SetRawIDNumber(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyIDNumber(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1388));
                    SetAssignedField(labelPhrase, GetResourceString(960));
                    continue;
                }

                // 国籍
                if (StringEquals(normalizedLabel, GetResourceString(1082)))
                {
                    // Nationality and the following ethnicity block are matched against distinct
                    // resource strings, 1082 and 1060, so a label that normalises to one of them
                    // fills only its own field.
                    if (GetKeyNationality(GetKeyBase(baseInfo)) != null) continue;
                    SetRawNationality(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyNationality(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1492));
                    SetAssignedField(labelPhrase, GetResourceString(1082));
                    continue;
                }

                // 民族
                if (StringEquals(normalizedLabel, GetResourceString(1060)))
                {
                    if (GetKeyNation(GetKeyBase(baseInfo)) != null) continue;
                    SetRawNation(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyNation(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1476));
                    SetAssignedField(labelPhrase, GetResourceString(1060));
                    continue;
                }

                // 住居の希望
                if (StringEquals(normalizedLabel, GetResourceString(914)))
                {
                    if (GetKeyHousingRequirement(GetKeyBase(baseInfo)) != null) continue;
                    SetRawHousingRequirement(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyHousingRequirement(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1348));
                    SetAssignedField(labelPhrase, GetResourceString(914));
                    continue;
                }

                // メールアドレス
                if (StringEquals(normalizedLabel, GetResourceString(804)))
                {
                    // Unlike the phone block below, the email value is stored with no format check
                    // on its content.
                    if (GetKeyEmail(GetKeyBase(baseInfo)) != null) continue;
                    SetRawEmail(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyEmail(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1268));
                    SetAssignedField(labelPhrase, GetResourceString(804));
                    continue;
                }

                // 電話番号（数字の値だけ採用）
                if (StringEquals(normalizedLabel, GetResourceString(1114)))
                {
                    if (GetKeyPhone(GetKeyBase(baseInfo)) != null) continue;
                    // The value must satisfy IsMatch2 with bigNumberRegex. A failing value leaves
                    // the phone key null and both phrases unflagged, so a later pair with the same
                    // field name can still fill the phone field.
                    if (!IsMatch2(bigNumberRegex, GetTrimContent(valuePhrase))) continue;
                    SetRawPhone(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyPhone(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1518));
                    SetAssignedField(labelPhrase, GetResourceString(1114));
                    continue;
                }

                // ホームページ
                if (StringEquals(normalizedLabel, GetResourceString(888)))
                {
                    // As with email, the home page value is written as trimmed text without any
                    // check of its form.
                    if (GetKeyHomePage(GetKeyBase(baseInfo)) != null) continue;
                    SetRawHomePage(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyHomePage(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1328));
                    SetAssignedField(labelPhrase, GetResourceString(888));
                    continue;
                }

                // メッセンジャーのアカウント
                if (StringEquals(normalizedLabel, GetResourceString(1008)))
                {
                    // The messenger account is stored unchecked, and its label phrase gets tag
                    // 1008, matching the resource string used for the comparison.
                    if (GetKeyIMAccount(GetKeyBase(baseInfo)) != null) continue;
                    SetRawIMAccount(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyIMAccount(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1424));
                    SetAssignedField(labelPhrase, GetResourceString(1008));
                    continue;
                }

                // 職務経験年数
                if (StringEquals(normalizedLabel, GetResourceString(1200)))
                {
                    // The years of work experience are stored as the trimmed text, with no
                    // conversion to a number here.
                    if (GetKeyYearOfWorkExperience(GetKeyBase(baseInfo)) != null) continue;
                    SetRawYearsOfWorkExperience(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyYearOfWorkExperience(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1586));
                    SetAssignedField(labelPhrase, GetResourceString(1200));
                    continue;
                }

                // 戸籍
                if (StringEquals(normalizedLabel, GetResourceString(868)))
                {
                    // The key check and the key write use the same key-side accessor pair, and the
                    // raw write uses its own setter, as in every other block.
                    if (GetKeyHoKou(GetKeyBase(baseInfo)) != null) continue;
                    SetRawHuKou(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyHoKou(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1314));
                    SetAssignedField(labelPhrase, GetResourceString(868));
                    continue;
                }

                // 身長
                if (StringEquals(normalizedLabel, GetResourceString(846)))
                {
                    // The height value is kept as raw text, so any unit written in the document
                    // stays in the stored string.
                    if (GetKeyHeight(GetKeyBase(baseInfo)) != null) continue;
                    SetRawHeight(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyHeight(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1298));
                    SetAssignedField(labelPhrase, GetResourceString(846));
                    continue;
                }

                // 郵便番号
                if (StringEquals(normalizedLabel, GetResourceString(1174)))
                {
                    // The postcode is the last field tested. After the loop the method simply
                    // returns; its only effects are the changes to the resume's personal info and
                    // to the assigned flags and field tags of the phrases.
                    if (GetKeyPostCode(GetKeyBase(baseInfo)) != null) continue;
                    SetRawPostcode(GetBaseInfo(baseInfo), GetTrimContent(valuePhrase));
                    SetKeyPostCode(GetKeyBase(baseInfo), GetTrimContent(labelPhrase));
                    SetAssigned(valuePhrase, true);
                    SetAssigned(labelPhrase, true);
                    SetAssignedField(valuePhrase, GetResourceString(1566));
                    SetAssignedField(labelPhrase, GetResourceString(1174));
                    continue;
                }
            }
        }
    }
}
