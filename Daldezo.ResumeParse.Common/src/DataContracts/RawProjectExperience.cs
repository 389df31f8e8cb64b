/*
 * Holds one project entry from a resume as a WCF data contract, linked to its resume by ResumeId
 * and to a work-experience record by WorkExperienceId. Dates, name, duties and description are
 * stored as raw strings. Each is tagged with ResumeField, a Description label and the two grouping
 * attributes ResumeFieldSubParagraph and ResumeFieldParagraph for reflection-based lookup.
 * Construction calls the static InitializeRuntime and then InitializeInstance, and ExtensionData
 * keeps unknown members across deserialization.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;
using System.Runtime.CompilerServices;

namespace Daldezo.ResumeParse.Common.DataContracts
{
	[DataContract]
	public sealed partial class RawProjectExperience: IExtensibleDataObject
	{
		private int id;

		private int resumeId;

		/// <summary>
		/// An int, so it is 0 on a new object; nothing in this class checks that it refers to an
		/// existing record.
		/// </summary>
		private int workExperienceId;

		private string startingDate;

		private string endingDate;

		private string projectName;

		private string jobDuty;

		private string description;

		private string otherInfo;

		private ExtensionDataObject extensionData;
		[DataMember]
		public int Id {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.id;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.id = value;
			}
		}

		[DataMember]
		public int ResumeId {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.resumeId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.resumeId = value;
			}
		}

		[DataMember]
		public int WorkExperienceId {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.workExperienceId;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.workExperienceId = value;
			}
		}

		/// <summary>
		/// The two dates share the ResumeField key "Date" and the groups ProjectExperience and
		/// Date, so they differ only in property name and Description. Both are raw strings, and no
		/// rule here requires the start to come before the end.
		/// </summary>
		[DataMember, ResumeField("Date"), Description("起始时间"), ResumeFieldSubParagraph("ProjectExperience"), ResumeFieldParagraph("Date")]
		public string StartingDate {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.startingDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.startingDate = value;
			}
		}

		[DataMember, ResumeField("Date"), Description("截止时间"), ResumeFieldSubParagraph("ProjectExperience"), ResumeFieldParagraph("Date")]
		public string EndingDate {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.endingDate;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.endingDate = value;
			}
		}

		/// <summary>
		/// ProjectName is grouped under ProjectExperience and JobInfo. JobDuty, Description and
		/// OtherInfo below use DescriptionInfomation for both group attributes, and that group name
		/// is a plain string spelled as written here.
		/// </summary>
		[DataMember, ResumeField, Description("项目名称"), ResumeFieldSubParagraph("ProjectExperience"), ResumeFieldParagraph("JobInfo")]
		public string ProjectName {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.projectName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.projectName = value;
			}
		}

		[DataMember, ResumeField, Description("工作职责"), ResumeFieldSubParagraph("DescriptionInfomation"), ResumeFieldParagraph("DescriptionInfomation")]
		public string JobDuty {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.jobDuty;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.jobDuty = value;
			}
		}

		[DataMember, ResumeField, Description("项目或工作描述"), ResumeFieldSubParagraph("DescriptionInfomation"), ResumeFieldParagraph("DescriptionInfomation")]
		public string Description {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.description;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.description = value;
			}
		}

		/// <summary>
		/// Keyed ProjectExperienceOtherInfo, so it stays distinct from the personal-information
		/// OtherInfo key even though both properties are named OtherInfo.
		/// </summary>
		[DataMember, ResumeField("ProjectExperienceOtherInfo"), Description("其他信息"), ResumeFieldSubParagraph("DescriptionInfomation"), ResumeFieldParagraph("DescriptionInfomation")]
		public string OtherInfo {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.otherInfo;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.otherInfo = value;
			}
		}

		public ExtensionDataObject ExtensionData {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return this.extensionData;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set {
				this.extensionData = value;
			}
		}

		/// <summary>
		/// Objects created with new run InitializeRuntime first, then InitializeInstance.
		/// DataContractSerializer builds instances without running constructors, so deserialized
		/// objects skip both calls.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public RawProjectExperience()
		{
			RawProjectExperience.InitializeRuntime();
			RawProjectExperience.InitializeInstance(this);
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			RuntimeInitializer.Initialize();
		}
	}
}
