/*
 * Builds an AnalyseRawResume from text and a rebuilt match tree through a fixed sequence of passes
 * that all fill the same resume object: key-value, personal-info, work and education assignment,
 * then backtracking, a post-check and self-assessment.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.Common.ParseModel;
using Daldezo.ResumeParse.NewResumeParser.DataStructure;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.PhraseMarker;

namespace Daldezo.ResumeParse.NewResumeParser.ResumeBuilder
{
    internal partial class BackTrackingResumeBuilder
    {
        static Regex bigNumberRegex = new Regex("\\d{2,5}");
        /// <summary>
        /// Matches an optional "(", "+" and 86/086 prefix, optional dashes and ")", then 13x or 15x
        /// plus eight digits, e.g. "+86-13812345678".
        /// </summary>
        static Regex PhoneRegex = new Regex("(\\(?)(\\+?)(86|086)?(\\-?)((13[0-9])|(15[0-9]))((\\))?)(\\-?)([0-9]{8})");
        static Regex GenderRegex = new Regex("(男|女)");

        /// <summary>
        /// Rebuilds the match tree before any assignment reads it; every Assign step below reads
        /// the same tree and depends on the rebuilt shape.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]internal static AnalyseRawResume GetResume(Text text,ResumeTreeMatch tree,Dictionary<string, string> TextDic){tree.ReBuildTree();
AnalyseRawResume resume = new AnalyseRawResume(TextDic);

// Each patterned pass runs before its unpatterned counterpart on the same resume.
AssignByKeyValuePattern(resume, text, tree);
AssignPersonalInfoByGlobalBestMatchResolution(resume, text, tree);
AssignWorkExperienceByPattern(resume, text, tree);
DK_AssignUnPatternedWorkExperience(resume, text, tree);
AssignEducationByPattern(resume, text, tree);
DK_AssignUnPatternedEducation(resume, text, tree);
try
{
    // If BackTrack throws, it runs once more; a successful retry still rethrows the original
    // exception, while a failing retry propagates its own.
    BackTrack(resume, text, tree);
}
catch (Exception)
{
    BackTrack(resume, text, tree);
    throw;
}

PostCheckResume(resume, text, tree);
AssignSelfAssessmentText (resume, text, tree);

// Personal info is assigned before career objective.
return resume;}[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]private static void AssignByKeyValuePattern(AnalyseRawResume resume,Text text,ResumeTreeMatch tree){AssignPersonalInfoFromKeyValues(resume, text, tree);
AssignCareerObjectiveFromKeyValues(resume, text, tree);}

    }
}
