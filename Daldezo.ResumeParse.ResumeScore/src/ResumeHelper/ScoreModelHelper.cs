/*
 * Merges an older and a newer parsed resume into one combined AnalyseRawResume, deciding field by
 * field and section by section which source to keep. The two-argument constructor stores both
 * inputs and runs MergeResumeModel once, and the result is then read through Resume. Single-object
 * sections are copied property by property with reflection in mergeModel, where the weight pair
 * for each property name in WeightList decides whether the new or the old value wins. List
 * sections are taken whole from one side: mulweight finds which property names are filled and
 * weightCount sums their weights into a score. The person's name and phone numbers get extra
 * correction rules after the base-information merge, and both input resumes are modified in place
 * when their missing sections are filled in.
 */
using Daldezo.ResumeParse.BayesianMatrix.PhraseAnalysis;
using Daldezo.ResumeParse.Common;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.FloatingArithmetic;
using Daldezo.ResumeParse.Common.ViewModel;
using Daldezo.ResumeParse.RawResumeData.Dal;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Daldezo.ResumeParse.ResumeScore.ResumeHelper
{
    /// <summary>
    /// Holds the two source resumes, the merged result and a weight table keyed by property name,
    /// loaded from FieldWeightDal once per instance. Each weight entry is read as a pair.
    /// mergeModel compares element 0 with element 1 to pick the preferred side, weightCount adds
    /// element 1 when scoring list entries, and SpecialProcessName uses the ratio of the two for
    /// the Name field.
    /// </summary>
    public class ScoreModelHelper
    {
        #region 属性

        #region 老新简历，合并简历
        /// <summary>
        /// 老简历
        /// </summary>
        private AnalyseRawResume _oldResume = null;

        /// <summary>
        /// 新简历
        /// </summary>
        private AnalyseRawResume _newResume = null;

        /// <summary>
        /// 合成简历
        /// </summary>
        private AnalyseRawResume _resume = null; 
        #endregion

        #region 向外提供合并简历
        /// <summary>
        /// 向外提供合并简历
        /// </summary>
        internal AnalyseRawResume Resume
        {
            // Null when the helper was built with the parameterless constructor, or when both
            // resumes given to the other constructor were null.
            get { return _resume; }
            // Setting this replaces the merged result outright; no merge is run again, and the
            // stored old and new resumes stay as they were.
            set { _resume = value; }
        } 
        #endregion

        #region 权重设置
        /// <summary>
        /// 权重相关数据
        /// </summary>
        private readonly Dictionary<string, List<double>> WeightList = FieldWeightDal.GetWeightList(); 
        #endregion

        #endregion

        #region 构造方法

        /// <summary>
        /// 初始化
        /// </summary>
        internal ScoreModelHelper()
        {
        }

        /// <summary>
        /// 构造方法新老简历
        /// </summary>
        /// <param name="oldResume">老简历</param>
        /// <param name="newResume">新简历</param>
        internal ScoreModelHelper(AnalyseRawResume oldResume, AnalyseRawResume newResume)
        {
            // The inputs are kept by reference, and MergeResumeModel fills in their missing
            // sections, so the caller's objects change as well.
            this._oldResume = oldResume;
            this._newResume = newResume;
            //合并简历
            MergeResumeModel(this._oldResume, this._newResume);
            //将老简历的语言赋值到合并简历
            if (this._oldResume != null)
            {
                // Runs after the merge because MergeResumeModel creates or replaces _resume. The
                // language always comes from the old resume when it exists, even if the new one
                // has its own. When only the old resume exists, _resume is that same object and
                // the assignment changes nothing.
                this._resume.ResumeLanguage = this._oldResume.ResumeLanguage;
            }
        }

        #endregion

        #region 合并简历

        /// <summary>
        /// 合并新老简历
        /// 规则:
        /// 1.单个对象老新简历哪个有就取那个
        /// 2.列表取值:先计算权重,取权重大的
        /// </summary>
        /// <param name="oldmodel">老简历</param>
        /// <param name="newmodel">新简历</param>
        private void MergeResumeModel(AnalyseRawResume oldmodel, AnalyseRawResume newmodel)
        {
            // When called from the constructor, _resume is still null here, so a fresh object is
            // created. The null-input branches at the end of the method may replace it.
            if (_resume == null)
            {
                _resume = new AnalyseRawResume();
            }
            // The field-by-field merge runs only when both resumes exist. With one missing, the
            // branches after this block take the other resume as it is.
            if (oldmodel != null && newmodel != null)
            {
                #region 对解析出来的简历进行数据初始化
                // Every section of both inputs is made non-null so that the merge steps below can
                // read nested objects and iterate dictionaries without null checks. These writes
                // land on the caller's resumes.
                if (oldmodel.AdditionalInformation == null)
                {
                    oldmodel.AdditionalInformation = new AditionalInfomationViewModel();
                }
                if (oldmodel.AdditionalInformation.AddInfo == null)
                {
                    oldmodel.AdditionalInformation.AddInfo = new RawAdditionalInformation();
                }
                if (oldmodel.AdditionalInformation.AddKey == null)
                {
                    oldmodel.AdditionalInformation.AddKey = new KeyAdditionalInformation();
                }
                if (newmodel.AdditionalInformation == null)
                {
                    newmodel.AdditionalInformation = new AditionalInfomationViewModel();
                }
                if (newmodel.AdditionalInformation.AddInfo == null)
                {
                    newmodel.AdditionalInformation.AddInfo = new RawAdditionalInformation();
                }
                if (newmodel.AdditionalInformation.AddKey == null)
                {
                    newmodel.AdditionalInformation.AddKey = new KeyAdditionalInformation();
                }
                // The merged resume gets its own empty sub-objects because mergeModel writes
                // values into the target it is handed and does not create one.
                _resume.AdditionalInformation = new AditionalInfomationViewModel();
                _resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
                _resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();


                if (oldmodel.CareerObjective == null)
                {
                    oldmodel.CareerObjective = new CareerIntensionViewModel();
                }
                if (oldmodel.CareerObjective.CareerInfo == null)
                {
                    oldmodel.CareerObjective.CareerInfo = new RawCareerIntension();
                }
                if (oldmodel.CareerObjective.CareerKey == null)
                {
                    oldmodel.CareerObjective.CareerKey = new KeyCareerIntension();
                }
                if (newmodel.CareerObjective == null)
                {
                    newmodel.CareerObjective = new CareerIntensionViewModel();
                }
                if (newmodel.CareerObjective.CareerInfo == null)
                {
                    newmodel.CareerObjective.CareerInfo = new RawCareerIntension();
                }
                if (newmodel.CareerObjective.CareerKey == null)
                {
                    newmodel.CareerObjective.CareerKey = new KeyCareerIntension();
                }
                _resume.CareerObjective = new CareerIntensionViewModel();
                _resume.CareerObjective.CareerInfo = new RawCareerIntension();
                _resume.CareerObjective.CareerKey = new KeyCareerIntension();

                // A null or empty dictionary is swapped for a new empty one, so an empty input no
                // longer holds its original dictionary instance.
                if (oldmodel.Certifications == null || oldmodel.Certifications.Count == 0)
                {
                    oldmodel.Certifications = new Dictionary<int, CertificationViewModel>();
                }
                if (newmodel.Certifications == null || newmodel.Certifications.Count == 0)
                {
                    newmodel.Certifications = new Dictionary<int, CertificationViewModel>();
                }

                if (oldmodel.Educations == null || oldmodel.Educations.Count == 0)
                {
                    oldmodel.Educations = new Dictionary<int, EduInfoViewModel>();
                }
                if (newmodel.Educations == null || newmodel.Educations.Count == 0)
                {
                    newmodel.Educations = new Dictionary<int, EduInfoViewModel>();
                }

                if (oldmodel.InternShipExperiences == null || oldmodel.InternShipExperiences.Count == 0)
                {
                    oldmodel.InternShipExperiences = new Dictionary<int, InternShipExperienceViewModel>();
                }
                if (newmodel.InternShipExperiences == null || newmodel.InternShipExperiences.Count == 0)
                {
                    newmodel.InternShipExperiences = new Dictionary<int, InternShipExperienceViewModel>();
                }

                if (oldmodel.ITSkill == null || oldmodel.ITSkill.Count == 0)
                {
                    oldmodel.ITSkill = new Dictionary<int, ITSkillViewModel>();
                }
                if (newmodel.ITSkill == null || newmodel.ITSkill.Count == 0)
                {
                    newmodel.ITSkill = new Dictionary<int, ITSkillViewModel>();
                }


                if (oldmodel.LanguageSkill == null || oldmodel.LanguageSkill.Count == 0)
                {
                    oldmodel.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();
                }
                if (newmodel.LanguageSkill == null || newmodel.LanguageSkill.Count == 0)
                {
                    newmodel.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();
                }
                if (oldmodel.OtherInfomation == null)
                {
                    oldmodel.OtherInfomation = new RawOtherInfomation();
                }
                if (newmodel.OtherInfomation == null)
                {
                    newmodel.OtherInfomation = new RawOtherInfomation();
                }
                // OtherInfomation has no info/key split, so the merged resume gets a single fresh
                // object for mergeModel to fill.
                _resume.OtherInfomation = new RawOtherInfomation();

                if (oldmodel.PersonalInfomation == null)
                {
                    oldmodel.PersonalInfomation = new BaseInfoViewModel();
                }
                if (oldmodel.PersonalInfomation.BaseInfo == null)
                {
                    oldmodel.PersonalInfomation.BaseInfo = new RawPersonalInformation();
                }
                if (oldmodel.PersonalInfomation.KeyBase == null)
                {
                    oldmodel.PersonalInfomation.KeyBase = new KeytPersonalInformation();
                }
                if (newmodel.PersonalInfomation == null)
                {
                    newmodel.PersonalInfomation = new BaseInfoViewModel();
                }
                if (newmodel.PersonalInfomation.BaseInfo == null)
                {
                    newmodel.PersonalInfomation.BaseInfo = new RawPersonalInformation();
                }
                if (newmodel.PersonalInfomation.KeyBase == null)
                {
                    newmodel.PersonalInfomation.KeyBase = new KeytPersonalInformation();
                }
                // Base information is split into BaseInfo and KeyBase, and each is merged
                // separately further down.
                _resume.PersonalInfomation = new BaseInfoViewModel();
                _resume.PersonalInfomation.BaseInfo = new RawPersonalInformation();
                _resume.PersonalInfomation.KeyBase = new KeytPersonalInformation();

                if (oldmodel.ProjectExperience == null || oldmodel.ProjectExperience.Count == 0)
                {
                    oldmodel.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
                }
                if (newmodel.ProjectExperience == null || newmodel.ProjectExperience.Count == 0)
                {
                    newmodel.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
                }


                if (oldmodel.TraingInfo == null || oldmodel.TraingInfo.Count == 0)
                {
                    oldmodel.TraingInfo = new Dictionary<int, TrainingViewModel>();
                }
                if (newmodel.TraingInfo == null || newmodel.TraingInfo.Count == 0)
                {
                    newmodel.TraingInfo = new Dictionary<int, TrainingViewModel>();
                }

                if (oldmodel.WorkExperiences == null || oldmodel.WorkExperiences.Count == 0)
                {
                    oldmodel.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
                }
                if (newmodel.WorkExperiences == null || newmodel.WorkExperiences.Count == 0)
                {
                    newmodel.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
                }
                #endregion

                #region 附加信息
                //附加信息
                mergeModel(oldmodel.AdditionalInformation.AddInfo, newmodel.AdditionalInformation.AddInfo, _resume.AdditionalInformation.AddInfo);
                mergeModel(oldmodel.AdditionalInformation.AddKey, newmodel.AdditionalInformation.AddKey, _resume.AdditionalInformation.AddKey);
                #endregion

                #region 求职意向
                //求职意向
                mergeModel(oldmodel.CareerObjective.CareerInfo, newmodel.CareerObjective.CareerInfo, _resume.CareerObjective.CareerInfo);
                mergeModel(oldmodel.CareerObjective.CareerKey, newmodel.CareerObjective.CareerKey, _resume.CareerObjective.CareerKey);
                #endregion
                #region 技能证书
                //技能证书
                List<string> oldCersList = new List<string>();
                List<string> newCersList = new List<string>();
                //权重
                double oldCers = 0.0;
                double newCers = 0.0;
                // Each non-null certification entry gets a fresh name list. mulweight adds the
                // names of filled properties from both the info and the key object, so a name
                // filled in both counts once. weightCount then adds element 1 of each name's
                // weight, divided by the number of dictionary entries. For two entries, one with
                // fields weighted 4 and 2 filled and the other with one field weighted 2, the
                // score is (4+2)/2 + 2/2 = 4.
                foreach (var certificationsold in oldmodel.Certifications)
                {
                    if (certificationsold.Value != null)
                    {
                        oldCersList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(certificationsold.Value.certificationInfo, oldCersList);
                        mulweight(certificationsold.Value.certificationKey, oldCersList);
                        // listdouble restarts at zero, so each call returns only this entry's
                        // share. The divisor counts every dictionary entry, including null ones
                        // skipped above, and is never zero because the loop only runs on a
                        // non-empty dictionary.
                        oldCers += weightCount(oldCersList, listdouble, oldmodel.Certifications.Count);
                    }
                }

                // The new side is scored the same way with its own entry count. The score is
                // therefore the average filled weight per entry, with null entries counting as
                // zero, so a dictionary does not win merely by having more entries.
                foreach (var certificationsnew in newmodel.Certifications)
                {
                    if (certificationsnew.Value != null)
                    {
                        newCersList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(certificationsnew.Value.certificationInfo, newCersList);
                        mulweight(certificationsnew.Value.certificationKey, newCersList);
                        newCers += weightCount(newCersList, listdouble, newmodel.Certifications.Count);
                    }
                }


                // The new certifications win only with a strictly higher score. A tie, including
                // two empty dictionaries that both score zero, keeps the old ones. The chosen
                // dictionary is assigned by reference, so the merged resume shares it with the
                // input.
                if (newCers > oldCers)
                {
                    _resume.Certifications = newmodel.Certifications;
                }
                else
                {
                    _resume.Certifications = oldmodel.Certifications;
                }
                #endregion

                #region 教育经历
                List<string> oldEducationsList = new List<string>();
                List<string> newEducationsList = new List<string>();
                //权重
                double oldEducations = 0.0;
                double newEducations = 0.0;
                foreach (var Educationsold in oldmodel.Educations)
                {
                    if (Educationsold.Value != null)
                    {
                        oldEducationsList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(Educationsold.Value.EduInfo, oldEducationsList);
                        mulweight(Educationsold.Value.KeyEduInfo, oldEducationsList);
                        oldEducations += weightCount(oldEducationsList, listdouble, oldmodel.Educations.Count);
                    }
                }
                foreach (var Educationsnew in newmodel.Educations)
                {
                    if (Educationsnew.Value != null)
                    {
                        newEducationsList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(Educationsnew.Value.EduInfo, newEducationsList);
                        mulweight(Educationsnew.Value.KeyEduInfo, newEducationsList);
                        newEducations += weightCount(newEducationsList, listdouble, newmodel.Educations.Count);
                    }
                }


                // Education entries are scored from EduInfo and KeyEduInfo, in the same way as
                // certifications.
                if (newEducations > oldEducations)
                {
                    _resume.Educations = newmodel.Educations;
                }
                else                {
                    _resume.Educations = oldmodel.Educations;
                }
                // Any non-empty new education dictionary replaces the weighted choice. The score
                // comparison above therefore decides only when the new side is empty; then the new
                // score is zero and the old dictionary is kept unless its score is negative.
                if (newmodel != null && newmodel.Educations != null && newmodel.Educations.Count > 0)
                {
                    _resume.Educations = newmodel.Educations;
                }
                #endregion

                #region 实习经历
                List<string> oldCInternShipExperiencesList = new List<string>();
                List<string> newCInternShipExperiencesList = new List<string>();
                //权重
                double oldInternShipExperiences = 0.0;
                double newInternShipExperiences = 0.0;
                // Internship entries are scored from workExpInfo and workExpKey, the same property
                // pair the work-experience section uses.
                foreach (var InternShipExperiencesold in oldmodel.InternShipExperiences)
                {
                    if (InternShipExperiencesold.Value != null)
                    {
                        oldCInternShipExperiencesList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(InternShipExperiencesold.Value.workExpInfo, oldCInternShipExperiencesList);
                        mulweight(InternShipExperiencesold.Value.workExpKey, oldCInternShipExperiencesList);
                        oldInternShipExperiences += weightCount(oldCInternShipExperiencesList, listdouble, oldmodel.InternShipExperiences.Count);
                    }
                }
                foreach (var InternShipExperiencesnew in newmodel.InternShipExperiences)
                {
                    if (InternShipExperiencesnew.Value != null)
                    {
                        newCInternShipExperiencesList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(InternShipExperiencesnew.Value.workExpInfo, newCInternShipExperiencesList);
                        mulweight(InternShipExperiencesnew.Value.workExpKey, newCInternShipExperiencesList);
                        newInternShipExperiences += weightCount(newCInternShipExperiencesList, listdouble, newmodel.InternShipExperiences.Count);
                    }
                }


                // As with certifications, only a strictly higher new score replaces the old
                // internships. Unlike educations and work experience, there is no override for a
                // non-empty new side here.
                if (newInternShipExperiences > oldInternShipExperiences)
                {
                    _resume.InternShipExperiences = newmodel.InternShipExperiences;
                }
                else
                {
                    _resume.InternShipExperiences = oldmodel.InternShipExperiences;
                }
                #endregion

                #region IT技能
                List<string> oldITSkillList = new List<string>();
                List<string> newITSkillList = new List<string>();
                //权重
                double oldITSkill = 0.0;
                double newITSkill = 0.0;
                // IT skills are scored from ITInfo and ITKey. The weight table is looked up by
                // property name alone, so properties with the same name in different sections
                // receive the same weight.
                foreach (var ITSkillold in oldmodel.ITSkill)
                {
                    if (ITSkillold.Value != null)
                    {
                        oldITSkillList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(ITSkillold.Value.ITInfo, oldITSkillList);
                        mulweight(ITSkillold.Value.ITKey, oldITSkillList);
                        oldITSkill += weightCount(oldITSkillList, listdouble, oldmodel.ITSkill.Count);
                    }
                }
                foreach (var ITSkillnew in newmodel.ITSkill)
                {
                    if (ITSkillnew.Value != null)
                    {
                        newITSkillList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(ITSkillnew.Value.ITInfo, newITSkillList);
                        mulweight(ITSkillnew.Value.ITKey, newITSkillList);
                        newITSkill += weightCount(newITSkillList, listdouble, newmodel.ITSkill.Count);
                    }
                }


                if (newITSkill > oldITSkill)
                {
                    _resume.ITSkill = newmodel.ITSkill;
                }
                else
                {
                    _resume.ITSkill = oldmodel.ITSkill;
                }
                #endregion

                #region 语言能力
                List<string> oldLanguageSkillList = new List<string>();
                List<string> newLanguageSkillList = new List<string>();
                //权重
                double oldLanguageSkill = 0.0;
                double newLanguageSkill = 0.0;
                // Language skills are scored from LanguageList and LanguageKey, and the old
                // dictionary is kept on a tie.
                foreach (var LanguageSkillold in oldmodel.LanguageSkill)
                {
                    if (LanguageSkillold.Value != null)
                    {
                        oldLanguageSkillList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(LanguageSkillold.Value.LanguageList, oldLanguageSkillList);
                        mulweight(LanguageSkillold.Value.LanguageKey, oldLanguageSkillList);
                        oldLanguageSkill += weightCount(oldLanguageSkillList, listdouble, oldmodel.LanguageSkill.Count);
                    }
                }
                foreach (var LanguageSkillnew in newmodel.LanguageSkill)
                {
                    if (LanguageSkillnew.Value != null)
                    {
                        newLanguageSkillList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(LanguageSkillnew.Value.LanguageList, newLanguageSkillList);
                        mulweight(LanguageSkillnew.Value.LanguageKey, newLanguageSkillList);
                        newLanguageSkill += weightCount(newLanguageSkillList, listdouble, newmodel.LanguageSkill.Count);
                    }
                }


                if (newLanguageSkill > oldLanguageSkill)
                {
                    _resume.LanguageSkill = newmodel.LanguageSkill;
                }
                else
                {
                    _resume.LanguageSkill = oldmodel.LanguageSkill;
                }
                #endregion

                #region 其他信息
                //其他信息
                mergeModel(oldmodel.OtherInfomation, newmodel.OtherInfomation, _resume.OtherInfomation);
                #endregion

                #region 基本信息
                //基本信息
                mergeModel(oldmodel.PersonalInfomation.BaseInfo, newmodel.PersonalInfomation.BaseInfo, _resume.PersonalInfomation.BaseInfo);
                // Both BaseInfo objects were filled in above, so this check always passes here.
                // The name rule runs after mergeModel because it falls back to the Name that
                // mergeModel already chose.
                if (oldmodel.PersonalInfomation.BaseInfo != null && newmodel.PersonalInfomation.BaseInfo != null)
                {
                    _resume.PersonalInfomation.BaseInfo.Name = SpecialProcessName(oldmodel.PersonalInfomation.BaseInfo.Name, newmodel.PersonalInfomation.BaseInfo.Name, _resume.PersonalInfomation.BaseInfo.Name);
                }
                // Phone correction reads the merged Phone and AlternativePhone, so it must follow
                // the base-information merge. KeyBase is merged afterwards and does not use its
                // result.
                SpecialProcessPhone(_resume.PersonalInfomation.BaseInfo, oldmodel.PersonalInfomation.BaseInfo, newmodel.PersonalInfomation.BaseInfo);
                mergeModel(oldmodel.PersonalInfomation.KeyBase, newmodel.PersonalInfomation.KeyBase, _resume.PersonalInfomation.KeyBase);
                #endregion

                #region 项目经验
                List<string> oldProjectExperienceList = new List<string>();
                List<string> newProjectExperienceList = new List<string>();
                //权重
                double oldProjectExperience = 0.0;
                double newProjectExperience = 0.0;
                // Project entries are scored from proExpInfo and proExpKey, and a tie keeps the
                // old dictionary.
                foreach (var ProjectExperienceold in oldmodel.ProjectExperience)
                {
                    if (ProjectExperienceold.Value != null)
                    {
                        oldProjectExperienceList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(ProjectExperienceold.Value.proExpInfo, oldProjectExperienceList);
                        mulweight(ProjectExperienceold.Value.proExpKey, oldProjectExperienceList);
                        oldProjectExperience += weightCount(oldProjectExperienceList, listdouble, oldmodel.ProjectExperience.Count);
                    }
                }
                foreach (var ProjectExperiencenew in newmodel.ProjectExperience)
                {
                    if (ProjectExperiencenew.Value != null)
                    {
                        newProjectExperienceList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(ProjectExperiencenew.Value.proExpInfo, newProjectExperienceList);
                        mulweight(ProjectExperiencenew.Value.proExpKey, newProjectExperienceList);
                        newProjectExperience += weightCount(newProjectExperienceList, listdouble, newmodel.ProjectExperience.Count);
                    }
                }

                if (newProjectExperience > oldProjectExperience)
                {
                    _resume.ProjectExperience = newmodel.ProjectExperience;
                }
                else
                {
                    _resume.ProjectExperience = oldmodel.ProjectExperience;
                }
                #endregion

                #region 培训经历
                List<string> oldTraingInfoList = new List<string>();
                List<string> newTraingInfoList = new List<string>();
                //权重
                double oldTraingInfo = 0.0;
                double newTraingInfo = 0.0;
                // Training entries are scored from trainInfo and trainKey, and a tie keeps the old
                // dictionary.
                foreach (var TraingInfoold in oldmodel.TraingInfo)
                {
                    if (TraingInfoold.Value != null)
                    {
                        oldTraingInfoList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(TraingInfoold.Value.trainInfo, oldTraingInfoList);
                        mulweight(TraingInfoold.Value.trainKey, oldTraingInfoList);
                        oldTraingInfo += weightCount(oldTraingInfoList, listdouble, oldmodel.TraingInfo.Count);
                    }
                }
                foreach (var TraingInfonew in newmodel.TraingInfo)
                {
                    if (TraingInfonew.Value != null)
                    {
                        newTraingInfoList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(TraingInfonew.Value.trainInfo, newTraingInfoList);
                        mulweight(TraingInfonew.Value.trainKey, newTraingInfoList);
                        newTraingInfo += weightCount(newTraingInfoList, listdouble, newmodel.TraingInfo.Count);
                    }
                }

                if (newTraingInfo > oldTraingInfo)
                {
                    _resume.TraingInfo = newmodel.TraingInfo;
                }
                else
                {
                    _resume.TraingInfo = oldmodel.TraingInfo;
                }
                #endregion

                #region 工作经历
                List<string> oldWorkExperiencesList = new List<string>();
                List<string> newWorkExperiencesList = new List<string>();
                //权重
                double oldWorkExperiences = 0.0;
                double newWorkExperiences = 0.0;
                // Work entries are scored from workExpInfo and workExpKey, in the same way as the
                // other list sections.
                foreach (var WorkExperiencesold in oldmodel.WorkExperiences)
                {
                    if (WorkExperiencesold.Value != null)
                    {
                        oldWorkExperiencesList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(WorkExperiencesold.Value.workExpInfo, oldWorkExperiencesList);
                        mulweight(WorkExperiencesold.Value.workExpKey, oldWorkExperiencesList);
                        oldWorkExperiences += weightCount(oldWorkExperiencesList, listdouble, oldmodel.WorkExperiences.Count);
                    }
                }
                foreach (var WorkExperiencesnew in newmodel.WorkExperiences)
                {
                    if (WorkExperiencesnew.Value != null)
                    {
                        newWorkExperiencesList = new List<string>();
                        double listdouble = 0.0;
                        mulweight(WorkExperiencesnew.Value.workExpInfo, newWorkExperiencesList);
                        mulweight(WorkExperiencesnew.Value.workExpKey, newWorkExperiencesList);
                        newWorkExperiences += weightCount(newWorkExperiencesList, listdouble, newmodel.WorkExperiences.Count);
                    }
                }


                if (newWorkExperiences > oldWorkExperiences)
                {
                    _resume.WorkExperiences = newmodel.WorkExperiences;
                }
                else
                {
                    _resume.WorkExperiences = oldmodel.WorkExperiences;
                }
                // As for educations, a non-empty new work-experience dictionary always wins and
                // overrides the score comparison just above.
                if (newmodel != null && newmodel.WorkExperiences != null && newmodel.WorkExperiences.Count > 0)
                {
                    _resume.WorkExperiences = newmodel.WorkExperiences;
                }
                #endregion

                //分段信息
                _resume.WorkExperienceText = newmodel.WorkExperienceText;
                // These raw section texts, like WorkExperienceText just before, come only from the
                // new resume. This holds even where the new value is null or the parsed section
                // itself was kept from the old resume.
                _resume.EducationText = newmodel.EducationText;
                _resume.LanguageSkillText = newmodel.LanguageSkillText;
                _resume.SkillText = newmodel.SkillText;
                _resume.ProjectExperienceText = newmodel.ProjectExperienceText;
                _resume.TrainingInfoText = newmodel.TrainingInfoText;
                _resume.CertificationText = newmodel.CertificationText;
                _resume.RewardsText = newmodel.RewardsText;
            }
            // With only the new resume, or with none, the merged result is the new object itself,
            // or null when both are missing. The _resume instance created earlier is dropped.
            if (oldmodel == null)
            {
                _resume = newmodel;
            }
            // With only the old resume, the merged result is that same object, not a copy, so
            // later changes made through Resume also change it.
            if (newmodel == null)
            {
                _resume = oldmodel;
            }
        }

        /// <summary>
        /// Chooses the final Name from the old name, the new name and the name mergeModel already
        /// picked. The fixed checks run in order, and the first that applies wins. When none
        /// applies, the phrase-probability test at the end can still prefer the new name; otherwise
        /// the merged value is kept. A null on either side skips every check.
        /// </summary>
        private string SpecialProcessName(string oldName, string newName, string mergedName)
        {
            if (oldName == null)
            {
                return mergedName;
            }
            if (newName == null)
            {
                return mergedName;
            }
            // Uses the untrimmed length, so a new name of zero or one character always yields the
            // old name, even an empty old one.
            if (newName.Length <= 1)
            {
                return oldName;
            }
            // Spaces are removed before comparing, so the new name matches one of these six fixed
            // strings even when its characters are separated by spaces. The old name is then used
            // if it has any text.
            if (newName.Replace(" ", string.Empty).Trim().Equals("重庆") ||
                newName.Replace(" ", string.Empty).Trim().Equals("成都") ||
                newName.Replace(" ", string.Empty).Trim().Equals("中国") ||
                newName.Replace(" ", string.Empty).Trim().Equals("广东") ||
                newName.Replace(" ", string.Empty).Trim().Equals("长春") ||
                newName.Replace(" ", string.Empty).Trim().Equals("体重")
                )
            {
                if (!string.IsNullOrEmpty(oldName))
                {
                    return oldName;
                }
            }
            // The same six strings on the old side hand the choice to the new name. Because the
            // new-side check runs first, two matching names keep the old one.
            if (oldName.Replace(" ", string.Empty).Trim().Equals("重庆") ||
                oldName.Replace(" ", string.Empty).Trim().Equals("成都") ||
                oldName.Replace(" ", string.Empty).Trim().Equals("中国") ||
                oldName.Replace(" ", string.Empty).Trim().Equals("广东") ||
                oldName.Replace(" ", string.Empty).Trim().Equals("长春") ||
                 oldName.Replace(" ", string.Empty).Trim().Equals("体重"))
            {
                if (!string.IsNullOrEmpty(newName))
                {
                    return newName;
                }
            }
            // These two strings are compared after trimming only, so spaces inside the old name
            // prevent a match.
            if (oldName.Trim().Equals("简历") || oldName.Trim().Equals("雷达图"))
            {
                if (!string.IsNullOrEmpty(newName))
                {
                    return newName;
                }
            }
            // Prefers a new name of two or three characters over an old one outside that range.
            // For example, an old name of four characters and a new one of three returns the new
            // name. Both lengths are measured after trimming.
            if (oldName.Trim().Length < 2 || oldName.Trim().Length > 3)
            {
                if (newName.Trim().Length == 2 || newName.Trim().Length == 3)
                {
                    return newName;
                }
            }

            // Both strings are scored by the phrase analyzer, and only their entries for the Name
            // field are compared.
            string fieldStr = "Name";
            var oldDic = PhraseAnalyzer.GetPhraseFieldProbability(oldName);
            var newDic = PhraseAnalyzer.GetPhraseFieldProbability(newName);
            ComplexDouble oldComBasePr = oldDic[fieldStr];
            ComplexDouble newComBasePr = newDic[fieldStr];
            List<double> weightList = null;
            // The new name wins only when the Name weight pair has exactly two elements, the first
            // is positive, the second is larger, and the new probability exceeds the old one times
            // their ratio. With weights 1 and 3, the new probability must be more than three times
            // the old.
            if (WeightList.TryGetValue(fieldStr, out weightList) && weightList.Count == 2 && weightList[0] > 0 && weightList[1] > weightList[0] &&
                newComBasePr > oldComBasePr * (weightList[1] / weightList[0]))
            {
                return newName;
            }

            // Every remaining case, including a failed probability test or a missing Name weight
            // pair, keeps the value mergeModel chose for Name.
            return mergedName;
        }

        /// <summary>
        /// Shared across instances. \d+ matches each run of digits, and without
        /// RegexOptions.ECMAScript .NET also counts other Unicode decimal digits, such as
        /// full-width ones, as digits.
        /// </summary>
        private static Regex numberRegex = new Regex("\\d+");
        /// <summary>
        /// Adjusts the merged Phone and AlternativePhone in two steps. First, when the merged Phone
        /// has text but neither merged number looks like a mobile number, Phone takes the first
        /// mobile-looking value among the new Phone, old Phone, new AlternativePhone and old
        /// AlternativePhone, in that order. Then, when both merged numbers have text, they are
        /// swapped if only the alternative looks like a mobile number once non-digits are removed.
        /// </summary>
        private void SpecialProcessPhone(RawPersonalInformation info, RawPersonalInformation oldInfo, RawPersonalInformation newInfo)
        {
            // This first step tests the raw strings, so separators count toward the length. An
            // empty merged Phone skips the replacement entirely.
            if (!string.IsNullOrEmpty(info.Phone) && !IsMobileLikePhone(info.Phone) && !IsMobileLikePhone(info.AlternativePhone))
            {
                // oldInfo and newInfo are dereferenced without checks; MergeResumeModel fills in
                // both BaseInfo objects before calling.
                if (IsMobileLikePhone(newInfo.Phone))
                {
                    info.Phone = newInfo.Phone;
                }
                else if (IsMobileLikePhone(oldInfo.Phone))
                {
                    info.Phone = oldInfo.Phone;
                }
                else if (IsMobileLikePhone(newInfo.AlternativePhone))
                {
                    info.Phone = newInfo.AlternativePhone;
                }
                else if (IsMobileLikePhone(oldInfo.AlternativePhone))
                {
                    info.Phone = oldInfo.AlternativePhone;
                }
            }
            if (!string.IsNullOrEmpty(info.Phone) && !string.IsNullOrEmpty(info.AlternativePhone))
            {
                string number1 = GetNumberOnlyPhone(info.Phone);
                string number2 = GetNumberOnlyPhone(info.AlternativePhone);
                // Only the digit-only forms are tested, but the original strings are swapped. For
                // example, take a Phone of eleven digits starting with 0 and an AlternativePhone
                // of eleven digits starting with 1 written with dashes. The first is not
                // mobile-like, the second is after stripping, so they trade places.
                if (!IsMobileLikePhone(number1) && IsMobileLikePhone(number2))
                {
                    string temp = info.Phone;
                    info.Phone = info.AlternativePhone;
                    info.AlternativePhone = temp;
                }
            }
        }
        /// <summary>
        /// Judges only by the length and leading characters of the string as given: 11 characters
        /// starting with 1, 14 starting with 0, or 13 starting with 86. Any separator changes the
        /// length, so the same number with a dash inside fails the test.
        /// </summary>
        private bool IsMobileLikePhone(string phone)
        {
            if (string.IsNullOrEmpty(phone)) { return false; }
            if (phone.Length == 11 && phone.StartsWith("1")) { return true; }
            if (phone.Length == 14 && phone.StartsWith("0")) { return true; }
            if (phone.Length == 13 && phone.StartsWith("86")) { return true; }
            return false;
        }
        /// <summary>
        /// Joins every digit run in order and drops everything else. A string without digits gives
        /// an empty string, and null or empty input is returned unchanged.
        /// </summary>
        private string GetNumberOnlyPhone(string phone)
        {
            if (string.IsNullOrEmpty(phone)) { return phone; }
            MatchCollection ms = numberRegex.Matches(phone);
            string result = string.Empty;
            foreach (Match m in ms)
            {
                result += m.Value;
            }
            return result;
        }

        /// <summary>
        /// Copies each public property into the target object, taking the new or the old value per
        /// property. When the property name has a weight pair, a first element larger than the
        /// second prefers the new value, and otherwise the old one is preferred; without weights
        /// the new value is preferred. The preferred value is kept only if it is non-null with a
        /// non-empty ToString(); otherwise the other side's value is written, even if that is empty
        /// too.
        /// </summary>
        private void mergeModel(object oldject, object newject, object ject)
        {
            // In MergeResumeModel both sources are already non-null, so these early branches are
            // not taken from there.
            if (oldject == null)
            {
                ject = newject;
                return;
            }
            if (newject == null)
            {
                ject = oldject;
                return;
            }

            Type olObjType = oldject.GetType();
            Type newObjType = newject.GetType();
            Type objType = ject.GetType();
            // All three objects must have exactly the same runtime type. Otherwise nothing is
            // copied and the target keeps its current values.
            if (olObjType.Equals(newObjType) && olObjType.Equals(objType))
            {
                PropertyInfo[] oldPropertInfos = olObjType.GetProperties();
                PropertyInfo[] newPropertInfos = newObjType.GetProperties();
                PropertyInfo[] newpropertInfos = objType.GetProperties();

                // All three property arrays are read from the same runtime type and are indexed
                // together, so position i is read from both sources and written to the target.
                for (int i = 0; i < oldPropertInfos.Length; i++)
                {
                    string keyname = oldPropertInfos[i].Name;
                    List<double> WeightListton = new List<double>();
                    // TryGetValue leaves WeightListton null when the name is missing, so the
                    // default branch below prefers the new value. Only elements 0 and 1 of a found
                    // pair are read.
                    WeightList.TryGetValue(keyname, out WeightListton);
                    object tod = new object();
                    object neeee = newPropertInfos[i].GetValue(newject, null);
                    object olddd = oldPropertInfos[i].GetValue(oldject, null);
                    if (WeightListton != null && WeightListton.Count > 0)
                    {
                        if (WeightListton[0] > WeightListton[1])
                        {
                            // The emptiness test goes through ToString(), so a value-type property
                            // such as an int 0 or a false bool counts as present and wins over the
                            // other side.
                            if (neeee != null && !string.IsNullOrEmpty(neeee.ToString()))
                            {
                                tod = neeee;
                            }
                            else
                            {
                                tod = olddd;
                            }
                        }
                        else
                        {
                            if (olddd != null && !string.IsNullOrEmpty(olddd.ToString()))
                            {
                                tod = olddd;
                            }
                            else
                            {
                                tod = neeee;
                            }
                        }
                    }
                    else
                    {
                        if (neeee != null && !string.IsNullOrEmpty(neeee.ToString()))
                        {
                            tod = neeee;
                        }
                        else
                        {
                            tod = olddd;
                        }
                    }
                    // The chosen value, possibly null, is always written to the target and
                    // overwrites whatever it held.
                    newpropertInfos[i].SetValue(ject, tod, null);
                }

            }
        }

        /// <summary>
        /// Appends to list the names of ject's public properties whose value is non-null with a
        /// non-empty ToString(). A name already in the list is not added again, so calling it for
        /// an info object and then a key object yields each filled name once. A null object adds
        /// nothing.
        /// </summary>
        private void mulweight(object ject, List<string> list)
        {
            if (ject == null)
            {
                return;
            }
            PropertyInfo[] oldPropertInfos = ject.GetType().GetProperties();

            for (int i = 0; i < oldPropertInfos.Length; i++)
            {
                string keyname = oldPropertInfos[i].Name;
                object tod = oldPropertInfos[i].GetValue(ject, null);
                if (tod != null && !string.IsNullOrEmpty(tod.ToString()))
                {
                    if (list == null)
                    {
                        list = new List<string>();
                    }
                    if (!list.Contains(keyname))
                    {
                        list.Add(keyname);
                    }
                }
            }
        }
        /// <summary>
        /// Adds element 1 of the weight pair of each listed name, divided by count in double
        /// arithmetic, to the starting value listdouble, and returns the total. Names without a
        /// weight entry add nothing. For names weighted 3 and 1 with count 2 and a start of 0, the
        /// result is 3/2 + 1/2 = 2.
        /// </summary>
        private double weightCount(List<string> oldlist, double listdouble, int count)
        {
            foreach (var item in oldlist)
            {
                List<double> WeightListton = new List<double>();
                WeightList.TryGetValue(item, out WeightListton);
                if (WeightListton != null && WeightListton.Count > 0)
                {
                    listdouble += WeightListton[1] / count;
                }
            }

            return listdouble;
        }

        /// <summary>
        /// Collects each IT skill's ITInfo.Skill under its dictionary key and blanks that field in
        /// the resume itself, so that SetSkillName can restore the values later. Entries whose
        /// ITInfo is null are skipped. Keys come from the source dictionary, so Add never meets a
        /// duplicate.
        /// </summary>
        private Dictionary<int, string> GetAndSetSkillName(AnalyseRawResume resume)
        {
            Dictionary<int, string> skillName = new Dictionary<int, string>();
            if (resume.ITSkill != null)
            {
                foreach (var skill in resume.ITSkill)
                {
                    if (skill.Value.ITInfo != null)
                    {
                        skillName.Add(skill.Key, skill.Value.ITInfo.Skill);
                        skill.Value.ITInfo.Skill = string.Empty;
                    }
                }
            }
            return skillName;
        }

        /// <summary>
        /// Writes the saved skill names back by key. Every key in ds must still exist in
        /// resume.ITSkill with a non-null ITInfo, as it does right after GetAndSetSkillName has run
        /// on the same resume.
        /// </summary>
        private void SetSkillName(AnalyseRawResume resume, Dictionary<int, string> ds)
        {
            foreach (var item in ds)
            {
                resume.ITSkill[item.Key].ITInfo.Skill = item.Value;
            }
        }
        #endregion
    }
}
