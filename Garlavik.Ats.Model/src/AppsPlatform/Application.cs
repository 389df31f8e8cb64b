using System;

namespace Garlavik.Daldezo.AppsPlatform.Contracts
{
    // The apps platform (the application market) is a separate service that is not in this
    // repository; these are the parts of its contracts that Market/ApplicationView and
    // Market/TalentAssessment carry, with the members they read.

    /// <summary>
    /// 应用市场中的应用
    /// </summary>
    [Serializable]
    public class Application
    {
        public Guid Id { get; set; }
        public String Name { get; set; }
        public String DisplayName { get; set; }
        public String Description { get; set; }
        public ApplicationCategory Category { get; set; }
        public Boolean IsFree { get; set; }
        public String PriceDescription { get; set; }
        public ApplicationStatus Status { get; set; }
        public String ManageUrl { get; set; }
        public String UninstallAppPrompt { get; set; }
        public String UninstallAppUrl { get; set; }
    }

    /// <summary>
    /// 应用分类
    /// </summary>
    [Serializable]
    public class ApplicationCategory
    {
        public String Name { get; set; }
    }

    /// <summary>
    /// 应用状态; the platform's values are carried as they come, none is named here.
    /// </summary>
    public enum ApplicationStatus : byte
    {
    }

    /// <summary>
    /// 报告文件类型; the platform's values are carried as they come, none is named here.
    /// </summary>
    public enum ReportContentType : byte
    {
    }
}

namespace Garlavik.Daldezo.AppsPlatform.Contracts.TalentAssessment
{
    /// <summary>
    /// 测评状态
    /// </summary>
    public enum TestStatus : byte
    {
        WaitToTest,
        Tested,
        Reported
    }

    /// <summary>
    /// 测评套题中的一项
    /// </summary>
    [Serializable]
    public class AssessmentTest
    {
    }
}
