using System;
using System.Collections.Generic;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using GarlavikFramework;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.Types;
using Daldezo.ResumeParse.PhraseMarker;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        static object bigNumberRegex = "\\d{2,5}";
        static object PhoneRegex = "(\\(?)(\\+?)(86|086)?(\\-?)((13[0-9])|(15[0-9]))((\\))?)(\\-?)([0-9]{8})";
        static object GenderRegex = "(男|女)";

        /// <summary>
        /// Rebuilds the match tree before any assignment reads it; every Assign step below casts
        /// the same tree and depends on the rebuilt shape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]internal static AnalyseRawResume GetResume(object text,object tree,Dictionary<string, string> TextDic){((ResumeTreeMatch)(tree)).ReBuildTree();
AnalyseRawResume resume = new AnalyseRawResume(TextDic);

AssignByKeyValuePattern(resume, text, tree);
AssignPersonalInfoByGlobalBestMatchResolution(resume, text, tree);
AssignWorkExperienceByPattern(resume, text, tree);
DK_AssignUnPatternedWorkExperience(resume, text, tree);
AssignEducationByPattern(resume, text, tree);
DK_AssignUnPatternedEducation(resume, text, tree);
try
{
    // If backtracking throws, it runs a second time on the partly adjusted resume and the original
    // exception is still rethrown, so GetResume never returns a resume after a failure.
    BackTrack(resume, text, tree);
}
catch (Exception)
{
    BackTrack(resume, text, tree);
    throw;
}

// Checks run only after backtracking, so they see the adjusted record.
PostCheckResume(resume, text, tree);
AssignSelfAssessmentText (resume, text, tree);

// Personal info is filled from key-value pairs before career objective.
return resume;}[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private static void AssignByKeyValuePattern(object resume,object text,object tree){AssignPersonalInfoFromKeyValues(resume, text, tree);
AssignCareerObjectiveFromKeyValues(resume, text, tree);}

    }
}
