/*
 * Fills three sections of an AnalyseRawResume from the paragraph trees in a ResumeTreeMatch. Each
 * method first creates the section object if it is missing, then picks the paragraph trees whose
 * name matches a resource string. The career objective is set from key-value pairs computed over
 * the text's phrase list. Personal information uses global best-match resolution against a
 * threshold from app settings. Work experiences are built from pattern-recognized range groups,
 * one group at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
  internal partial class BackTrackingResumeBuilder
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AssignCareerObjectiveByKeyValuePattern(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
    {
      // The section object is created before any early return, so it is non-null after the call
      // even when no tree matches.
      if (resume.CareerObjective == null)
      {
        resume.CareerObjective = new CareerIntensionViewModel();
        SetCareerKey(resume.CareerObjective, new KeyCareerIntension());
        SetCareerInfo(resume.CareerObjective, new RawCareerIntension());
      }
      IEnumerable<ParagraphTreeMatch> careerObjectTrees = (from pTree in tree.paragraphTreeMatchList
        where pTree.ParagraphName.Equals((string)GetResourceString(2838), StringComparison.Ordinal)
        select pTree);
      if (careerObjectTrees == null)
      {
        return;
      }
      // With zero matching trees, or more than one, the section is left empty. Count() runs the
      // query once and First() runs it again.
      if (careerObjectTrees.Count() != 1)
      {
        return;
      }
      // The pairs are computed from the text's phrase list and passed to the helper together with
      // the same text.
      Dictionary<int, int> keyValueResolution = careerObjectTrees.First().GetKeyValuePairs(text.ToPhraseList());
      BackTrackingResumeBuildHelper.SetValueByKeyValuePair(resume.CareerObjective, text, keyValueResolution);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AssignPersonalInfoByGlobalBestMatchResolution(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
    {
      if (resume.PersonalInfomation == null)
      {
        resume.PersonalInfomation = new BaseInfoViewModel();
        SetKeyBase(resume.PersonalInfomation, new KeytPersonalInformation());
        SetBaseInfo(resume.PersonalInfomation, new RawPersonalInformation());
      }
      IEnumerable<ParagraphTreeMatch> perisonalInfoTrees = (from pTree in tree.paragraphTreeMatchList
        where pTree.ParagraphName.Equals((string)GetResourceString(1710), StringComparison.Ordinal)
        select pTree);
      if (perisonalInfoTrees == null)
      {
        return;
      }
      if (text == null)
      {
        return;
      }
      // Both values come from app settings under resource keys: maxIndex caps the range built when
      // no tree matches, and threshold is passed to the best-match resolution.
      int maxIndex = ParseInt(GetSettingValue(GetAppSettings(), GetResourceString(1632)));
      double threshold = ParseDouble(GetSettingValue(GetAppSettings(), GetResourceString(1668)));
      ParagraphTreeMatch nativePlaceTree;
      // With no named tree, one range starting at phrase 0 is built and clamped to the last
      // phrase. For example, with maxIndex 30 and 12 phrases the range is 0..11, and with 40
      // phrases it is 0..30.
      if (perisonalInfoTrees.Count()==0)
      {
        ParagraphRange range = new ParagraphRange();
        SetMinIndex(range, 0);
        SetMaxIndex(range, maxIndex > text.ToPhraseList().Count - 1 ? text.ToPhraseList().Count - 1 : maxIndex);
        ParagraphRangeGroup rangeGroup = new ParagraphRangeGroup((string)GetResourceString(1710), new List<ParagraphRange> { range });
        nativePlaceTree = new ParagraphTreeMatch((string)GetResourceString(1710), new List<ParagraphRangeGroup> { rangeGroup });
      }
      else
      {
        // When several trees match, only the first is used; the other two methods require exactly
        // one.
        nativePlaceTree = perisonalInfoTrees.First();
      }
      Dictionary<string, int> resolution = null;
      try
      {
        resolution = nativePlaceTree.GetUnAssignedGlobalBestMatchResolution(text.ToPhraseList(), threshold);
      }
      catch (Exception e)
      {
        // The failure is logged once; the call is not repeated since it would fail the same way.
        LogException(e);
        // Rethrows the original exception only when the setting equals the resource value;
        // otherwise nothing is assigned.
        if (StringEquals(GetSettingValue(GetAppSettings(), GetResourceString(478)), GetResourceString(510)))
          throw;
        return;
      }

      // Reached only when the resolution call returned without throwing.
      BackTrackingResumeBuildHelper.SetValueByMatchResolution(resume.PersonalInfomation, text, resolution);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void AssignWorkExperienceByPattern(AnalyseRawResume resume, Text text, ResumeTreeMatch tree)
    {
      if (resume.WorkExperiences == null)
      {
        resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
      }

      IEnumerable<ParagraphTreeMatch> nativePlaceTrees = (from pTree in tree.paragraphTreeMatchList
        where pTree.ParagraphName.Equals((string)GetResourceString(1750), StringComparison.Ordinal)
        select pTree);

      if (nativePlaceTrees == null)
      {
        return;
      }

      // As with the career objective, resolution goes ahead only when exactly one tree carries the
      // name.
      if (nativePlaceTrees.Count() != 1)
      {
        return;
      }

      // The groups are requested under the same paragraph name that selected the tree.
      IList<ParagraphRangeGroup> recognizedGroup = nativePlaceTrees.First().GetPatternRecognizedGroup((string)GetResourceString(1750));
      if (recognizedGroup == null)
      {
        return;
      }

      // A null or empty result leaves WorkExperiences as the dictionary ensured above, possibly
      // still empty.
      if (recognizedGroup.Count == 0)
      {
        return;
      }

      text.ToPhraseList();

      using (IEnumerator<ParagraphRangeGroup> rangeEnumerator = recognizedGroup.GetEnumerator())
      {
        // Groups are handed on in list order to DK_AssignWorkExperienceByPattern along with the
        // shared dictionary, so entries from every group collect in one collection.
        while (rangeEnumerator.MoveNext())
        {
          ParagraphRangeGroup range = rangeEnumerator.Current;
          DK_AssignWorkExperienceByPattern(resume.WorkExperiences, range, text);
        }
      }
    }
  }
}
