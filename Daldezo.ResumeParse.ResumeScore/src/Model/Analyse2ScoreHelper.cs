/*
 * Flattens a parsed resume into lists of values grouped by field name, ready for scoring. The
 * constructor first replaces every missing section with an empty object, along with any missing
 * inner part of a section. It then hands each section object to OldCreateFiles in a fixed order.
 * That method reads public properties by reflection, records each non-empty scalar value under the
 * field name from GetPropertyFieldName, and descends into any other non-null property object.
 * Results build up in _filemodel, which FileModel exposes, and repeated values for a field are
 * appended in the order they are met.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Daldezo.ResumeParse.CustomAttribute;
using Daldezo.ResumeParse.Common.DataContracts;
using Daldezo.ResumeParse.Common.ViewModel;
using System.Reflection;
using Daldezo.ResumeParse.ResumeScore.ResumeHelper;
using Daldezo.ResumeParse.ResumeParser.DAO;



namespace Daldezo.ResumeParse.ResumeScore.Model
{
  public partial class Analyse2ScoreHelper
    {
      /// <summary>
      /// Accumulator shared by every OldCreateFiles call on this instance. It is created on the
      /// first call, and OldCreateFiles adds an entry only when no entry with that FieldName exists
      /// yet.
      /// </summary>
      private List<ScoreMiddleModel> _filemodel;
      public List<ScoreMiddleModel>  FileModel{ get { return _filemodel; } set { _filemodel = value; } }
      /// <summary>
      /// The passed resume is modified in place: null sections and null inner parts are replaced
      /// with new empty objects before they are read, and the caller keeps those objects. The order
      /// of the regions below sets the Index order within a field's list when several sections
      /// share a field name.
      /// </summary>
      public Analyse2ScoreHelper( AnalyseRawResume resume)
      {
          #region 其他信息
          //处理其他信息
          if (resume.AdditionalInformation == null)
              resume.AdditionalInformation = new AditionalInfomationViewModel();
          if (resume.AdditionalInformation.AddInfo == null)
              resume.AdditionalInformation.AddInfo = new RawAdditionalInformation();
          if (resume.AdditionalInformation.AddKey == null)
              resume.AdditionalInformation.AddKey = new KeyAdditionalInformation();

          OldCreateFiles(resume.AdditionalInformation);
          #endregion

          #region 职业意向
          if (resume.CareerObjective == null)
              resume.CareerObjective = new CareerIntensionViewModel();
          if (resume.CareerObjective.CareerInfo == null)
              resume.CareerObjective.CareerInfo = new RawCareerIntension();
          if (resume.CareerObjective.CareerKey == null)
              resume.CareerObjective.CareerKey = new KeyCareerIntension();

          OldCreateFiles(resume.CareerObjective);
          #endregion

          #region IT证书
          //处理IT证书
          if (resume.Certifications == null)
              resume.Certifications = new Dictionary<int, CertificationViewModel>();
          // Each entry's Value, not the dictionary itself, is passed on, so entries are read in
          // enumeration order and each adds its own values to the shared lists. An empty
          // dictionary adds nothing.
          foreach (var cert in resume.Certifications)
          {
              if (cert.Value.certificationInfo == null)
                  cert.Value.certificationInfo = new RawCertification();
              if (cert.Value.certificationKey == null)
                  cert.Value.certificationKey = new KeyCertification();
              OldCreateFiles(cert.Value);
          }
          #endregion

          #region 处理教育经历
          //处理教育经历 可能多个
          if (resume.Educations == null)
              resume.Educations = new Dictionary<int, EduInfoViewModel>();
          // Example: two education entries whose properties map to the same field name give one
          // ScoreMiddleModel for that field, holding values at Index 1 and Index 2.
          foreach (var edu in resume.Educations)
          {
              if (edu.Value.EduInfo == null)
                  edu.Value.EduInfo = new RawEducation();
              if (edu.Value.KeyEduInfo == null)
                  edu.Value.KeyEduInfo = new KeyEducation();
              OldCreateFiles(edu.Value);
          }
          #endregion

          #region 实习经历
          if (resume.InternShipExperiences == null)
              resume.InternShipExperiences = new Dictionary<int, InternShipExperienceViewModel>();
          foreach (var ise in resume.InternShipExperiences)
          {
              if (ise.Value.workExpInfo == null)
                  ise.Value.workExpInfo = new RawWorkExperience();
              if (ise.Value.workExpKey == null)
                  ise.Value.workExpKey = new KeyWorkExperience();

              OldCreateFiles(ise.Value);

          }
          #endregion

          #region 处理IT技能
          //处理IT技能
          if (resume.ITSkill == null)
              resume.ITSkill = new Dictionary<int, ITSkillViewModel>();
          foreach (var ite in resume.ITSkill)
          {
              if (ite.Value.ITInfo == null)
                  ite.Value.ITInfo = new RawSkill();
              if (ite.Value.ITKey == null)
                  ite.Value.ITKey = new KeySkill();

              OldCreateFiles(ite.Value);
          }
          #endregion

          #region 处理语言能力
          //处理语言能力
          if (resume.LanguageSkill == null)
              resume.LanguageSkill = new Dictionary<int, LanguageSkillViewModel>();
          foreach (var lang in resume.LanguageSkill)
          {
              if (lang.Value.LanguageKey == null)
                  lang.Value.LanguageKey = new KeyLanguageSkill();
              if (lang.Value.LanguageList == null)
                  lang.Value.LanguageList = new RawLanguageSkill();
              OldCreateFiles(lang.Value);
          }
          #endregion

          #region 其他资料
          // OtherInfomation here and Resume below are passed directly, with no inner info/key pair
          // to fill first.
          if (resume.OtherInfomation == null)
              resume.OtherInfomation = new RawOtherInfomation();

          OldCreateFiles(resume.OtherInfomation);
          #endregion

          #region 处理个人信息 
          //处理个人信息
          if (resume.PersonalInfomation == null)
              resume.PersonalInfomation = new BaseInfoViewModel();
          if (resume.PersonalInfomation.BaseInfo == null)
              resume.PersonalInfomation.BaseInfo = new RawPersonalInformation();
          if (resume.PersonalInfomation.KeyBase == null)
              resume.PersonalInfomation.KeyBase = new KeytPersonalInformation();

          OldCreateFiles(resume.PersonalInfomation);
          #endregion 

          #region 项目经历
          //处理项目经历
          if (resume.ProjectExperience == null)
              resume.ProjectExperience = new Dictionary<int, ProjectExperienceViewModel>();
          foreach (var proje in resume.ProjectExperience)
          {
              if (proje.Value.proExpInfo == null)
                  proje.Value.proExpInfo = new RawProjectExperience();
              if (proje.Value.proExpKey == null)
                  proje.Value.proExpKey = new KeyProjectExperience();

              OldCreateFiles(proje.Value);
          }
          #endregion

          #region 简历
          if (resume.Resume == null)
              resume.Resume = new KeyResume();

          OldCreateFiles(resume.Resume);
          #endregion

          #region 处理培训
          //处理培训
          if (resume.TraingInfo == null)
              resume.TraingInfo = new Dictionary<int, TrainingViewModel>();
          foreach (var train in resume.TraingInfo)
          {
              if (train.Value.trainInfo == null)
                  train.Value.trainInfo = new RawTraining();
              if (train.Value.trainKey == null)
                  train.Value.trainKey = new KeyTraining();

              OldCreateFiles(train.Value);
          }
          #endregion

          #region 工作经历
          //处理工作经历 
          if (resume.WorkExperiences == null)
              resume.WorkExperiences = new Dictionary<int, WorkExperienceViewModel>();
          foreach (var we in resume.WorkExperiences)
          {
              if (we.Value.workExpInfo == null)
                  we.Value.workExpInfo = new RawWorkExperience();
              if (we.Value.workExpKey == null)
                  we.Value.workExpKey = new KeyWorkExperience();

              OldCreateFiles(we.Value);

          }
          #endregion

      }

      /// <summary>
      /// Leaves _filemodel null until the first OldCreateFiles call, so FileModel returns null
      /// before then.
      /// </summary>
      public Analyse2ScoreHelper()
      {
      }

      /// <summary>
      /// 将找到的解析得到的数据传出来
      /// </summary>
      /// <param name="o"></param>
      public void OldCreateFiles(object o)
      {
          string filename = null;
          // Lazy creation lets the parameterless constructor be followed by direct calls. An
          // existing list, including one assigned through FileModel, is appended to rather than
          // replaced.
          if (_filemodel == null) _filemodel = new List<ScoreMiddleModel>();
          PropertyInfo[] propertys = o.GetType().GetProperties();
          bool mul = false;
          for (int i = 0; i < propertys.Length; i++)
          {
              // Leaf test: value types (numbers, enums, structs) and types whose name begins with
              // "String" are recorded as values. Every other property is treated as a nested
              // object and searched recursively.
              PropertyInfo property = propertys[i];
              //获取符自定义特性的项
              if (property.PropertyType.IsValueType || property.PropertyType.Name.StartsWith("String"))
              {
                  // A property with no field name is skipped, so only mapped properties reach the
                  // list.
                  filename = GetPropertyFieldName(property);
                  if (string.IsNullOrEmpty(filename))
                      continue;
                  // Null and empty-string values are skipped, so an empty section filled in by the
                  // constructor adds no entries. A numeric zero is still kept, because its text
                  // "0" is not empty.
                  var resumeInfos = property.GetValue(o, null);

                  //生成文件 名称 Field#判断项 mul
                  //首先判断_filemodel中是否已经生成该项
                  if (resumeInfos == null || string.IsNullOrEmpty(resumeInfos.ToString()))
                      continue;
                  // SingleOrDefault throws if the list holds more than one entry with this name.
                  // OldCreateFiles itself never adds a second one.
                  var mod = _filemodel.SingleOrDefault(a => a.FieldName == filename);
                  // The first occurrence creates the field's entry with its value at Index 1. A
                  // later occurrence is appended with Index one past the current count, so a third
                  // occurrence gets Index 3. Source and Probability are fixed at 1 in both
                  // branches.
                  if (mod == null)
                  {
                      // Reads the field's flag from OnlyList. When the name is absent, TryGetValue
                      // sets mul to false, so a flag left from an earlier field never carries
                      // over.
                      AnalyseModelHelper.OnlyList.TryGetValue(filename, out mul);
                      //新建文件字段
                      var m = new ScoreMiddleModel()
                      {
                          FieldName = filename,
                          Mul = mul,
                          ScoreModel = new List<ResumeScoreModel>() { new ResumeScoreModel() { FileValue = property.GetValue(o, null).ToString(), Index = 1, Source = 1, Probability = 1 } }
                      };
                      _filemodel.Add(m);
                  }
                  else
                  {
                      //找到了文件字段
                      mod.ScoreModel.Add(new ResumeScoreModel()
                      {
                          Index = mod.ScoreModel.Count + 1,
                          FileValue = property.GetValue(o, null).ToString(),
                          Probability = 1,
                          Source = 1
                      });
                  }
              }
              else
              {
                  // Non-leaf properties, such as the Raw and Key objects inside each view model,
                  // are read and searched with the same rules. Their scalar fields therefore land
                  // in the same shared list as top-level ones.
                  var value = property.GetValue(o, null);
                  // A null nested object is skipped, so a missing part adds nothing instead of
                  // being reflected over.
                  if (value != null)
                      OldCreateFiles(value);
              }
          }
      }

    }
}
