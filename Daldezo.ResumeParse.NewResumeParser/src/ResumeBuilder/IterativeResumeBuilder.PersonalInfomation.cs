/*
 * Fills the personal-information part of a parsed resume from one paragraph of recognised phrases.
 * SetPersonalInfomation creates a fresh BaseInfoViewModel that holds a raw record and a key
 * record, and copies the paragraph's values into both through ParagraphHelper.SetPropertyValue. It
 * then fills gender, name, birth date, phones, email, marital status, height, age, hukou, address
 * and years of work experience, most of them by a chain of fallbacks that runs only while the
 * field is still blank. Two regex passes over the whole text can clear or replace the name. A
 * ResumeContext carries the resume, the paragraph, the chosen phone phrase and the address list to
 * the context methods that are handed to LINQ.
 */
using Garlavik.Diagnostics;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.Util;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.OldHelper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder {
    public partial class IterativeResumeBuilder 
    {
        /// <summary>
        /// NoInlining keeps this method as its own frame on the call stack, so it appears by name
        /// in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetPersonalInfomation(AnalyseRawResume resume, Paragraph paragraph, Text text) {

            // The context is built for each call, so no phone or address state from an earlier
            // paragraph carries over.
            ResumeContext context = new ResumeContext();
            context.resume = resume;
            context.paragraph = paragraph;
            // A null paragraph, a null line list or zero lines ends the call with nothing written.
            if (context.paragraph == null || context.paragraph.Lines == null || GetLineCount(context.paragraph.Lines) <= 0)
            {
                return;
            }
            // A missing resume is replaced by a new one held only on the context, and all later
            // results go to that object.
            if (context.resume == null)
            {
                context.resume = new AnalyseRawResume();
            }

            // Any earlier personal info on the resume is replaced by a new view model. Its raw
            // record, baseInfo, is what every later step fills, and its key record only receives
            // the values that SetPropertyValue copies from the paragraph.
            SetPersonalInfo(context.resume, new BaseInfoViewModel());
            SetBaseInfo(GetPersonalInfo(context.resume), new RawPersonalInformation());
            SetBaseInfoKey(GetPersonalInfo(context.resume), new KeytPersonalInformation());
            var baseInfo = GetBaseInfo(GetPersonalInfo(context.resume));
            ParagraphHelper.SetPropertyValue(baseInfo, context.paragraph, null);
            ParagraphHelper.SetPropertyValue(GetBaseInfoKey(GetPersonalInfo(context.resume)), context.paragraph, null);

            // Name is reset to an empty string after gender is read, so the IsBlank checks below
            // start from a known value whatever SetPropertyValue copied.
            SetGender(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1282), LookupByIndex(824)));
            SetName(baseInfo, "");

            // With more than one phrase for the LookupByIndex(1228) field, the name comes from the
            // phrase that ReadFieldValueByNearestField picks relative to the LookupByIndex(1282)
            // field, which is the field gender was read from. If that gives nothing, the first
            // phrase in the list is used. With one phrase or none, only the key read below
            // applies.
            List<Phrase> namePhrases = ParagraphHelper.GetFieldPhraseList(context.paragraph, LookupByIndex(1228), 0.8);
            if (namePhrases != null && CountPhrases(namePhrases) > 1)
            {
                Phrase nearestNamePhrase = (Phrase)ReadFieldValueByNearestField(context.paragraph, LookupByIndex(1228), LookupByIndex(1282));
                if (nearestNamePhrase != null)
                {
                    SetName(baseInfo, GetPhraseContent(nearestNamePhrase));
                }
                if (IsBlank(GetName(baseInfo)))
                {
                    SetName(baseInfo, GetPhraseContent(namePhrases.First()));
                }
            }
            // Reached when the multi-phrase branch was skipped or left the name blank.
            if (IsBlank(GetName(baseInfo)))
            {
                SetName(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1228), LookupByIndex(708)));
            }

            // A gender value of two or more characters is cut down to whichever of
            // LookupByIndex(3300) or LookupByIndex(3306) it contains, checked in that order, so a
            // text holding both becomes the first. A value of one character, or one holding
            // neither, is kept as it is.
            if (!IsEmptyText(GetGender(baseInfo)) && GetTextLength(GetGender(baseInfo)) > 1)
            {
                if (TextContains(GetGender(baseInfo), LookupByIndex(3300)))
                {
                    SetGender(baseInfo, LookupByIndex(3300));
                }
                else if (TextContains(GetGender(baseInfo), LookupByIndex(3306)))
                {
                    SetGender(baseInfo, LookupByIndex(3306));
                }
            }

            // The timing covers both regex passes and is stopped after the second one, even when
            // either pass catches an exception.
            Timing timing = (Timing)StartTiming(LookupByIndex(3312));

            // First pass: each name phrase that the context yields from the lines is looked up by
            // reference in the full text's phrase list. If the phrase before it has a field name
            // containing LookupByIndex(542) but not exactly equal to LookupByIndex(708), both
            // contents are under five characters, and the pattern built from them matches the
            // text, the name is set to null and all searching stops.
            if (!IsEmptyText(GetName(baseInfo)))
            {
                IEnumerable<Phrase> linePhrases = context.paragraph.Lines.SelectMany<Line, Phrase>(context.GetNamePhrases);
                if (linePhrases != null && linePhrases.Count() > 0)
                {
                    try
                    {
                        List<Phrase> phraseList = text.ToPhraseList();
                        foreach (Phrase namePhrase in linePhrases)
                        {
                            bool keepSearching = true;
                            // Starting at 1 means index - 1 always exists, and the bound Count - 1
                            // leaves the last phrase unchecked. With fewer than three phrases the
                            // loop body never runs.
                            for (int index = 1; index < CountPhrases(phraseList) - 1; index++)
                            {
                                if (!ReferenceEquals(phraseList[index], namePhrase))
                                {
                                    continue;
                                }
                                if (!TextContains(GetFieldName(phraseList[index - 1]), LookupByIndex(542)))
                                {
                                    continue;
                                }
                                Phrase previousPhrase = phraseList[index - 1];
                                if (TextEqualsWithComparison(GetFieldName(previousPhrase), LookupByIndex(708), StringComparison.Ordinal))
                                {
                                    continue;
                                }
                                Phrase currentPhrase = phraseList[index];
                                // For example, contents of 4 and 3 characters pass this check,
                                // while either one reaching 5 skips this position. This also keeps
                                // the built pattern short.
                                if (GetTextLength(GetPhraseContent(previousPhrase)) >= 5 || GetTextLength(GetPhraseContent(currentPhrase)) >= 5)
                                {
                                    continue;
                                }
                                // Phrase contents go into the pattern as they are, so any
                                // characters with regex meaning act as pattern syntax. An invalid
                                // result makes the Regex constructor throw, and the catch below
                                // logs the exception and ends this whole pass.
                                string pattern = (string)FormatText(LookupByIndex(3366), GetPhraseContent(previousPhrase), LookupByIndex(3428), GetPhraseContent(currentPhrase));
                                DateTime start = GetCurrentTime();
                                Regex regex = new Regex(pattern);
                                // Only the constructor's run time is measured here; the pattern
                                // and the text are logged when it reaches 200 minutes.
                                if (GetTimeDifference(GetCurrentTime(), start).TotalMinutes >= 200d)
                                {
                                    LogInfo(ConcatText(pattern, LookupByIndex(3442), GetTextContent(text)));
                                }
                                if (!RegexMatches(regex, GetTextContent(text)))
                                {
                                    continue;
                                }
                                SetName(baseInfo, null);
                                keepSearching = false;
                                break;
                            }
                            // The flag carries the inner break out to the foreach, so only the
                            // first match acts.
                            if (!keepSearching)
                            {
                                break;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        LogExceptionDetails(exception);
                    }
                }
            }

            // Second pass: phrases whose field name equals LookupByIndex(708) by ordinal
            // comparison act as keys, and the phrase right after a key in the text list becomes
            // the name when both are under five characters and their pattern matches the text.
            // Because this pass runs after the first, it can set a name that the first pass just
            // cleared. The query is deferred, so Count() and the foreach each enumerate the lines
            // again.
            IEnumerable<Phrase> nameKeyPhrases = context.paragraph.Lines.SelectMany(line => line.Phreses.Where(phrase => PhraseSelectors.EqualsText(PhraseSelectors.GetPhraseFieldName(phrase), PhraseSelectors.GetStringByKey(708), StringComparison.Ordinal)));
            try
            {
                if (nameKeyPhrases != null && nameKeyPhrases.Count() > 0)
                {
                    List<Phrase> phraseList = text.ToPhraseList();
                    foreach (Phrase keyPhrase in nameKeyPhrases)
                    {
                        bool keepSearching = true;
                        // The index runs from 0 to Count - 3, so index + 1 always exists; a key in
                        // either of the last two positions is never considered.
                        for (int index = 0; index < CountPhrases(phraseList) - 2; index++)
                        {
                            if (!ReferenceEquals(phraseList[index], keyPhrase))
                            {
                                continue;
                            }
                            Phrase keyTextPhrase = phraseList[index];
                            Phrase valuePhrase = phraseList[index + 1];
                            if (GetTextLength(GetPhraseContent(keyTextPhrase)) >= 5 || GetTextLength(GetPhraseContent(valuePhrase)) >= 5)
                            {
                                continue;
                            }
                            string pattern = (string)FormatText(LookupByIndex(3366), GetPhraseContent(keyTextPhrase), LookupByIndex(3428), GetPhraseContent(valuePhrase));
                            DateTime start = GetCurrentTime();
                            Regex regex = new Regex(pattern);
                            if (GetTimeDifference(GetCurrentTime(), start).TotalMinutes >= 200d)
                            {
                                LogInfo(ConcatText(pattern, LookupByIndex(3442), GetTextContent(text)));
                            }
                            if (!RegexMatches(regex, GetTextContent(text)))
                            {
                                continue;
                            }
                            // The first key whose pattern matches decides the name, and later keys
                            // are not tried.
                            SetName(baseInfo, GetPhraseContent(valuePhrase));
                            keepSearching = false;
                            break;
                        }
                        if (!keepSearching)
                        {
                            break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                LogExceptionDetails(exception);
            }
            StopTiming(timing);

            Phrase birthPhrase = null;
            // The key phrase with the highest field probability is chosen, and a phrase whose
            // Index is one less than the key's becomes the birth candidate. The candidate is
            // dropped if it parses to default(DateTime) or to a year above the current year minus
            // 15.
            List<Phrase> birthKeyPhrases = ParagraphHelper.GetTargetPhrases(context.paragraph, LookupByIndex(516), 1, 0.8);
            if (birthKeyPhrases != null && CountPhrases(birthKeyPhrases) > 0)
            {
                Phrase birthKeyPhrase = birthKeyPhrases.OrderByDescending(item => PhraseSelectors.GetPhraseFieldProbability(item)).First();
                if (birthKeyPhrase != null)
                {
                    foreach (Line birthLine in context.paragraph.Lines)
                    {
                        foreach (Phrase candidate in birthLine.Phreses)
                        {
                            // This break only stops the scan of the current line. Later lines are
                            // still scanned, so a later phrase with the same index replaces the
                            // earlier one.
                            if (GetPhraseIndex(candidate) == GetPhraseIndex(birthKeyPhrase) - 1)
                            {
                                birthPhrase = candidate;
                                break;
                            }
                        }
                    }
                    if (birthPhrase != null)
                    {
                        DateTime birthDate = ParseDateText(GetPhraseContent(birthPhrase));
                        if (AreDatesEqual(birthDate, default(DateTime)) || birthDate.Year > GetCurrentTime().AddYears(-15).Year)
                        {
                            birthPhrase = null;
                        }
                    }
                }
            }
            // Fallback: every date phrase is parsed, only those with a year strictly below the
            // current year minus 15 are kept, and the earliest one is written. With current year
            // Y, a phrase from Y-15 is dropped here, although the key path above would have
            // accepted it, while Y-16 is kept. Only this branch writes the date of birth; a phrase
            // found by the key path just keeps this branch from running.
            if (birthPhrase == null)
            {
                List<Phrase> datePhrases = ParagraphHelper.GetDatePhrases(context.paragraph);
                if (datePhrases != null && CountPhrases(datePhrases) > 0)
                {
                    List<DatedPhrase<Phrase, DateTime>> datedPhrases = datePhrases.Select(item => new DatedPhrase<Phrase, DateTime>(item, DateTimeConverter.ParseDate(item.Content))).ToList();
                    datedPhrases = datedPhrases.Where(item => item.DateTime != default(DateTime) && item.DateTime.Year < DateTime.Now.AddYears(-15).Year).ToList();
                    if (datedPhrases != null && CountDatedPhrases(datedPhrases) > 0)
                    {
                        birthPhrase = datedPhrases.OrderBy(item => item.DateTime).First().Phrase;
                        SetDateOfBirth(baseInfo, GetPhraseContent(birthPhrase));
                    }
                }
            }
            // The value is cleared unless it matches BirthRegex and has at least 4 characters. It
            // is also cleared if it parses as a date later than 1 January of the current year
            // minus 16. After the first clearing, TryParse gets null and fails, so the second
            // check does nothing.
            if (!IsEmptyText(GetDateOfBirth(baseInfo)))
            {
                if (!RegexMatches(BirthRegex, GetDateOfBirth(baseInfo)) || GetTextLength(GetDateOfBirth(baseInfo)) < 4)
                {
                    SetDateOfBirth(baseInfo, null);
                }
                DateTime parsedBirthDay;
                if (DateTime.TryParse((string)GetDateOfBirth(baseInfo), out parsedBirthDay) && IsLaterThan(parsedBirthDay, new DateTime(GetCurrentTime().Year - 16, 1, 1)))
                {
                    SetDateOfBirth(baseInfo, null);
                }
            }

            context.phonePhrase = null;
            Phrase alternativePhonePhrase = null;
            // Candidates come from the LookupByIndex(1518) field together with the comma-separated
            // names split out of LookupByIndex(3452).
            List<Phrase> phonePhrases = ParagraphHelper.GetTargetPhrases(context.paragraph, LookupByIndex(1518), (IEnumerable<string>)SplitText(LookupByIndex(3452), new char[] { ',' }), 1, 0.3, true);
            if (phonePhrases != null && CountPhrases(phonePhrases) > 0)
            {
                // With exactly one phone candidate, the phrase is stored on the context and
                // written to the phone field.
                if (CountPhrases(phonePhrases) == 1)
                {
                    context.phonePhrase = phonePhrases[0];
                    SetPhone(baseInfo, GetPhraseContent(context.phonePhrase));
                }
                else
                {
                    // Each candidate is mapped by MatchesNearbyLine to a flagged pair. Pairs
                    // flagged existEmail with a non-null Phrase survive, and the one with the
                    // lowest Index wins. If none survive, phonePhrase stays null and neither phone
                    // is set in this branch.
                    List<FlaggedPhrase<bool, Phrase>> flaggedPhrases = phonePhrases.Select<Phrase, FlaggedPhrase<bool, Phrase>>(context.MatchesNearbyLine).ToList();
                    if (flaggedPhrases != null && CountFlaggedPhrases(flaggedPhrases) > 0)
                    {
                        flaggedPhrases = flaggedPhrases.Where(item => item.existEmail && item.Phrase != null).ToList();
                        if (flaggedPhrases != null && CountFlaggedPhrases(flaggedPhrases) > 0)
                        {
                            flaggedPhrases = flaggedPhrases.OrderBy(item => item.Phrase.Index).ToList();
                            context.phonePhrase = flaggedPhrases[0].Phrase;
                        }
                    }
                    if (context.phonePhrase != null)
                    {
                        SetPhone(baseInfo, GetPhraseContent(context.phonePhrase));
                        // IsNearPhone runs only after phonePhrase is assigned, and the first
                        // candidate it accepts becomes the alternative phone.
                        alternativePhonePhrase = phonePhrases.FirstOrDefault(context.IsNearPhone);
                        if (alternativePhonePhrase != null)
                        {
                            SetAlternativePhone(baseInfo, GetPhraseContent(alternativePhonePhrase));
                        }
                    }
                }
            }
            if (IsBlank(GetPhone(baseInfo)))
            {
                SetPhone(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1518), LookupByIndex(1114)));
            }
            // An alternative phone equal to the main phone, ignoring case, is blanked so the same
            // number is not stored twice.
            if (!IsBlank(GetAlternativePhone(baseInfo)) && TextEqualsWithComparison(GetAlternativePhone(baseInfo), GetPhone(baseInfo), StringComparison.OrdinalIgnoreCase))
            {
                SetAlternativePhone(baseInfo, "");
            }

            // When the key read gives no email, tag-based phrases are used instead. A single
            // phrase is taken directly; with several, the one nearest the LookupByIndex(1518)
            // field, which is the phone field, is taken.
            SetEmail(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1268), LookupByIndex(804)));
            if (IsBlank(GetEmail(baseInfo)))
            {
                List<Phrase> emailPhrases = ParagraphHelper.GetTargetPhrasesFromTags(context.paragraph, LookupByIndex(3492), true);
                if (emailPhrases != null && CountPhrases(emailPhrases) > 0)
                {
                    if (CountPhrases(emailPhrases) == 1)
                    {
                        SetEmail(baseInfo, GetPhraseContent(emailPhrases[0]));
                    }
                    else
                    {
                        SetEmail(baseInfo, GetPhraseContent(ReadFieldValueByNearestField(context.paragraph, LookupByIndex(1268), LookupByIndex(1518))));
                    }
                }
            }

            // These three fields are read by key only and have no fallback.
            SetMaritalStatus(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1446), LookupByIndex(3506)));
            SetHeight(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1298), LookupByIndex(846)));
            SetAge(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1258), LookupByIndex(788)));

            List<Phrase> huKouPhrases = ParagraphHelper.GetFieldPhraseList(context.paragraph, LookupByIndex(1314), 3, 0d);
            // addressList is set on the context before ContainsAddressPhrase and DiffersFromHuKou
            // are passed to LINQ as context methods.
            context.addressList = ParagraphHelper.GetFieldPhraseList(context.paragraph, LookupByIndex(1240), 3, 0d);
            List<Phrase> addressCandidates = new List<Phrase>();
            if (huKouPhrases != null)
            {
                addressCandidates = huKouPhrases.Where(context.ContainsAddressPhrase).ToList();
            }
            // An empty hukou read is stored as null rather than as an empty string.
            if (IsEmptyText(ReadPersonalInfoFieldByKey(context.paragraph, LookupByIndex(1314), LookupByIndex(868))))
            {
                SetHuKou(baseInfo, null);
            }
            else
            {
                SetHuKou(baseInfo, ReadPersonalInfoFieldByKey(context.paragraph, LookupByIndex(1314), LookupByIndex(868)));
            }

            SetAddress(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1240), LookupByIndex(764)));
            // Address order: the key read first, then the first hukou-derived candidate that
            // DiffersFromHuKou accepts, then the text field value for LookupByIndex(1998).
            if (IsBlank(GetAddress(baseInfo)) && addressCandidates != null && CountPhrases(addressCandidates) > 0)
            {
                Phrase addressPhrase = addressCandidates.FirstOrDefault(context.DiffersFromHuKou);
                if (addressPhrase != null)
                {
                    SetAddress(baseInfo, GetPhraseContent(addressPhrase));
                }
            }
            if (IsBlank(GetAddress(baseInfo)))
            {
                SetAddress(baseInfo, ParagraphHelper.GetTextFieldValue(context.paragraph, LookupByIndex(1998), false));
            }

            SetYearsOfWorkExperience(baseInfo, ReadFieldValueByKey(context.paragraph, LookupByIndex(1586), LookupByIndex(3542)));
            // Years of work experience equal to age, such as both being "25", is blanked.
            if (EqualsStringValue(GetAge(baseInfo), GetYearsOfWorkExperience(baseInfo)))
            {
                SetYearsOfWorkExperience(baseInfo, string.Empty);
            }

            if (context.resume == null || GetPersonalInfo(context.resume) == null || GetBaseInfo(GetPersonalInfo(context.resume)) == null)
            {
                return;
            }
            // Each non-blank value that fails its format check is set to an empty string. IdNumber
            // and Postcode are not assigned anywhere else in this method, so these checks apply to
            // whatever the view model held after SetPropertyValue.
            if (!IsBlank(GetPhone(baseInfo)) && !IsPhoneNumber(GetPhone(baseInfo)))
            {
                SetPhone(baseInfo, "");
            }
            if (!IsBlank(GetAlternativePhone(baseInfo)) && !IsPhoneNumber(GetAlternativePhone(baseInfo)))
            {
                SetAlternativePhone(baseInfo, "");
            }
            if (!IsBlank(GetEmail(baseInfo)) && !IsEmailAddress(GetEmail(baseInfo)))
            {
                SetEmail(baseInfo, "");
            }
            if (!IsBlank(GetIdNumber(baseInfo)) && !IsIdCardNumber(GetIdNumber(baseInfo)))
            {
                SetIdNumber(baseInfo, "");
            }
            if (!IsBlank(GetPostcode(baseInfo)) && !IsPostalCode(GetPostcode(baseInfo)))
            {
                SetPostcode(baseInfo, "");
            }
        }
    }
}
