using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Common base of the ATS entities (MatchSetting, RecruitmentPlan, ResumeTemplate and the
    /// others that derive from it); each derived class declares the members it stores.
    /// </summary>
    [Serializable]
    public abstract class BaseModel
    {
    }
}
