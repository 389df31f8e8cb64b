using System;
using System.ComponentModel;
using System.Runtime.Serialization;
namespace Garlavik.Ats.Model
{
    /// <summary>
    /// Stored numeric values; Description texts are display labels. Disable is 0, so a
    /// default-initialized value reads as disabled.
    /// </summary>
    public enum UserStatus
    {
        [Description("禁用")]
        Disable = 0,
        [Description("启用")]
        Enabled = 1,
        [Description("新建")]
        New = 2,
        [Description("未激活")]
        Nonactivated = 3,
        [Description("已锁定")]
        Locked = 4
    }
    /// <summary>
    /// Values are persisted as numbers; keep them fixed when adding members.
    /// </summary>
    public enum DomainStatus
    {
        Disabled = 0,
        Enabled = 1,
        ForTest = 2
    }
    /// <summary>
    /// Numbers are not in lifecycle order: Finished is -1 and 1 is unused, so range checks such as
    /// "status &gt;= Published" must not be assumed to mean "live".
    /// </summary>
    public enum JobStatus
    {
        /// <summary>
        /// 草稿
        /// </summary>
        [Description("草稿")]
        Draft = 0,
        /// <summary>
        /// 已发布
        /// </summary>
        [Description("已发布")]
        Published = 2,
        /// <summary>
        /// 已过期
        /// </summary>
        [Description("已过期")]
        Expired = 3,
        /// <summary>
        /// 即将过期
        /// </summary>
        [Description("即将到期")]
        WillExpired = 4,
        /// <summary>
        /// 已完成
        /// </summary>
        [Description("已完成")]
        Finished = -1,
        /// <summary>
        /// 已删除
        /// </summary>
        [Description("已删除")]
        Deleted = 5,
        /// <summary>
        /// 已暂停
        /// </summary>
        [Description("已暂停")]
        Paused = 6
    }

    /// <summary>
    /// 招聘类型
    /// </summary>
    public enum RecruitType
    {
        /// <summary>
        /// 社会
        /// </summary>
        [Description("社会招聘")]
        Society = 1,
        /// <summary>
        /// 校招
        /// </summary>
        [Description("校园招聘")]
        Campus = 2,
    }
    /// <summary>
    /// Despite the Flags attribute, ViewForRecruiter (3) equals Public | ViewForDaldezo, so a flag
    /// test for Public also matches it; compare whole values when that matters.
    /// </summary>
    [Flags]
    public enum JobPublicStatus
    {
        Public = 0x1,// 0000 0001
        ViewForDaldezo = 0x2, // 0000 0010
        ViewForRecruiter = 0x3,// 0000 0011
    }
    public enum ProductType
    {
        Daldezo = 1,
        IHunter = 2
    }
    public enum ResumeFavoriteType
    {
        /// <summary>
        /// 自由搜索 (外网收藏)
        /// </summary>
        Search = 1,
        /// <summary>
        /// 库搜索 (内网收藏)
        /// </summary>
        EntLib = 2
    }

    /// <summary>
    /// Description of MailTemp is the template label while the XML summaries differ; code reading
    /// Description gets the attribute text, not the summary.
    /// </summary>
    public enum MailTempGroup
    {
        /// <summary>
        /// 未定义分组管理
        /// </summary>
        [Description("未定义分组管理")]
        Default = 0,
        /// <summary>
        /// 邮件分组管理
        /// </summary>
        [Description("邮件模版管理")]
        MailTemp = 1,
        /// <summary>
        /// 邮件模版管理
        /// </summary>
        [Description("聘用函模版")]
        OfferLetter = 2
    }

    /// <summary>
    /// 邮件类型
    /// </summary>
    public enum MailTempType
    {
        /// <summary>
        /// 面试通知邮件
        /// </summary>
        [Description("面试通知邮件")]
        InterviewNotice = 1,
        /// <summary>
        /// 聘用函邮件
        /// </summary>
        [Description("聘用函邮件")]
        OfferLetter = 2,
        /// <summary>
        /// 应聘表填写邀请模板
        /// </summary>
        [Description("应聘表填写邀请模板")]
        ApplicationFormInviteMail = 3,
        /// <summary>
        /// 推荐模板
        /// </summary>
        [Description("推荐模板")]
        recommendMail = 4,
        /// <summary>
        /// 电话面试通知面试官邮件
        /// </summary>
        [Description("电话面试通知面试官邮件")]
        PhoneInterviewNoticeForOfficer = 5,
        /// <summary>
        /// 现场面试通知面试官邮件
        /// </summary>
        [Description("现场面试通知面试官邮件")]
        FaceInterviewNoticeForOfficer = 6,
        /// <summary>
        /// 现场面试内部会议安排通知邮件
        /// </summary>
        [Description("现场面试内部会议安排通知邮件")]
        FaceInterviewMeeting = 7,
        /// <summary>
        /// 发送简历
        /// </summary>
        [Description("发送简历")]
        SendResume = 8,
        /// <summary>
        /// 淘汰感谢邮件
        /// </summary>
        [Description("淘汰感谢邮件")]
        ObsoleteCandidate = 9,
        /// <summary>
        /// 电话面试通知邮件
        /// </summary>
        [Description("电话面试通知邮件")]
        PhoneInterviewNotice = 10,
    }

    /// <summary>
    /// 简历操作类型
    /// </summary>
    public enum ResumeOperationType
    {
        /// <summary>
        /// 一般失败
        /// </summary>
        Common = 1,
        /// <summary>
        /// 面试通知
        /// </summary>
        InterviewAssessment = 2,
        /// <summary>
        /// 发送offfer
        /// </summary>
        SendOffer = 3,
        /// <summary>
        /// 添加标签
        /// </summary>
        AddTag = 4,
        /// <summary>
        /// 删除标签
        /// </summary>
        DeleteTag = 5,
        /// <summary>
        /// 反馈
        /// </summary>
        Feedback = 6,

    }

    /// <summary>
    /// Unknow is 0, so an unset value reads as unknown rather than Chinese.
    /// </summary>
    public enum LanguageType
    {
        /// <summary>
        /// 中文简历
        /// </summary>
        [Description("中文")]
        CN = 1,
        /// <summary>
        /// 英文简历
        /// </summary>
        [Description("英文")]
        EN = 2,
        /// <summary>
        /// 未知
        /// </summary>
        [Description("未知")]
        Unknow = 0
    }

    public enum BehaviorType
    {
        [Description("接受志愿者招募")]
        AcceptVolunteerRecruitment = 1,
        [Description("拒绝志愿者招募")]
        RefuseVolunteerRecruitment = 2,
        [Description("弹出志愿者招募")]
        PopupVolunteerRecruitment = 3,
        [Description("弹出@新功能回顾")]
        PopupNewFunctionWindow = 4,
        [Description("关闭@新功能回顾")]
        CloseNewFunctionWindow = 5
    }

    public enum CandidateActionType : uint
    {
        FaceInterview = 1,
        PhoneInterview = 2,
        ToEmploy = 3
    }

    public enum CreateMode
    {
        Common = 1,
        Quick = 2
    }

    /// <summary>
    /// Only members with EnumMember take part in data-contract serialization; the byte base type
    /// limits values to 0..255.
    /// </summary>
    [DataContract]
    public enum CreateResumeUserType : byte
    {
        [EnumMember]
        Candidate = 1,
        [EnumMember]
        Referrer = 2,
        [EnumMember]
        Recruiter = 3,
        [EnumMember]
        Headhunter = 4
    }

    public enum JobRequireType
    {
        None = 0,
        Added = 1,
        Replace = 2
    }
}
