/*
 * Holds one person's personal details from a resume as a WCF data contract. Every value except the
 * three integer keys is kept as an unchecked string, so dates, ages and heights stay in whatever
 * text form they were given. Each text property carries a ResumeField tag, most with a key name,
 * and a Description label, which other code can read by reflection. The integer keys Id, UserId
 * and ResumeId carry neither. The constructor calls the static InitializeRuntime and then
 * InitializeInstance on the new object, and ExtensionData keeps unknown members across a
 * serialization round trip.
 */
using System.Runtime.Serialization;
using System.ComponentModel;
using Daldezo.ResumeParse.CustomAttribute;
using System.Runtime.CompilerServices;
namespace Daldezo.ResumeParse.Common.DataContracts
{
  [DataContract]
  public sealed partial class RawPersonalInformation : IExtensibleDataObject
  {
    /// <summary>
    /// Integer fields default to 0 and string fields to null until set; no setter in this class
    /// checks, trims or normalizes the value it receives.
    /// </summary>
    private int id;

    private int userId;

    private string name;

    private string email;

    private string phone;

    private string alternativePhone;

    private string gender;

    private string dateOfBirth;

    private string age;

    private string height;

    private string housingRequirement;

    private string imAccount;

    private string homePage;

    private string maritalStatus;

    private string huKou;

    private string nationality;

    private string nation;

    private string politicalStatus;

    private string idNumber;

    private string idType;

    private string address;

    private string postcode;

    private string yearsOfWorkExperience;

    private int resumeId;

    private string otherInfo;

    /// <summary>
    /// DataContractSerializer fills this with any members in incoming data that this contract does
    /// not declare, and writes them back out on serialization, so such members survive a
    /// read-then-write round trip.
    /// </summary>
    private ExtensionDataObject extensionData;
    /// <summary>
    /// No DataMember in this class sets Name or Order, so each serialized element name equals the
    /// property name and DataContractSerializer writes members in alphabetical order (Address, Age,
    /// AlternativePhone, DateOfBirth, ...) whatever the declaration order; renaming a property
    /// changes the serialized form. Every accessor is marked NoInlining, so the JIT keeps each get
    /// and set as a separate call.
    /// </summary>
    [DataMember]
    public int Id
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return id;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        id = value;
      }
    }

    [DataMember]
    public int UserId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return userId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        userId = value;
      }
    }

    /// <summary>
    /// The string given to ResumeField is a key. It usually matches the property name, but not
    /// always: see AlternativePhone and OtherInfo below.
    /// </summary>
    [DataMember, ResumeField("Name"), Description("姓名")]
    public string Name
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return name;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        name = value;
      }
    }

    [DataMember, ResumeField("Email"), Description("电子邮件地址")]
    public string Email
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return email;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        email = value;
      }
    }

    [DataMember, ResumeField("Phone"), Description("电话")]
    public string Phone
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return phone;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        phone = value;
      }
    }

    /// <summary>
    /// Uses the same ResumeField key "Phone" as Phone, so the key alone does not tell the two
    /// properties apart; only their property names and Description texts differ.
    /// </summary>
    [DataMember, ResumeField("Phone"), Description("另外一部电话")]
    public string AlternativePhone
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return alternativePhone;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        alternativePhone = value;
      }
    }

    [DataMember, ResumeField("Gender"), Description("性别")]
    public string Gender
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return gender;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        gender = value;
      }
    }

    /// <summary>
    /// The only property in this class that also carries ResumeFieldParagraph, here with "Date".
    /// The value stays a raw string, so a date is stored exactly as passed in and never parsed.
    /// </summary>
    [DataMember, ResumeField("Date"), Description("出生日期"), ResumeFieldParagraph("Date")]
    public string DateOfBirth
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return dateOfBirth;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        dateOfBirth = value;
      }
    }

    /// <summary>
    /// Age, Height, HousingRequirement, IMAccount and HomePage pass no key to ResumeField, unlike
    /// the other text properties in this class.
    /// </summary>
    [DataMember, ResumeField, Description("年龄")]
    public string Age
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return age;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        age = value;
      }
    }

    [DataMember, ResumeField, Description("身高")]
    public string Height
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return height;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        height = value;
      }
    }

    [DataMember, ResumeField, Description("住房要求")]
    public string HousingRequirement
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return housingRequirement;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        housingRequirement = value;
      }
    }

    [DataMember, ResumeField, Description("即时通讯帐号，如QQ")]
    public string IMAccount
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return imAccount;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        imAccount = value;
      }
    }

    [DataMember, ResumeField, Description("个人主页")]
    public string HomePage
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return homePage;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        homePage = value;
      }
    }

    [DataMember, ResumeField("MaritalStatus"), Description("婚姻状况")]
    public string MaritalStatus
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return maritalStatus;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        maritalStatus = value;
      }
    }

    [DataMember, ResumeField("HuKou"), Description("户口")]
    public string HuKou
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return huKou;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        huKou = value;
      }
    }

    [DataMember, ResumeField("Nationality"), Description("国籍")]
    public string Nationality
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return nationality;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        nationality = value;
      }
    }

    [DataMember, ResumeField("Nation"), Description("民族")]
    public string Nation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return nation;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        nation = value;
      }
    }

    [DataMember, ResumeField("PoliticalStatus"), Description("政治面貌")]
    public string PoliticalStatus
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return politicalStatus;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        politicalStatus = value;
      }
    }

    [DataMember, ResumeField("IDNumber"), Description("证件号码")]
    public string IDNumber
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return idNumber;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        idNumber = value;
      }
    }

    [DataMember, ResumeField("IDType"), Description("证件类型")]
    public string IDType
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return idType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        idType = value;
      }
    }

    [DataMember, ResumeField("Address"), Description("联系地址")]
    public string Address
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return address;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        address = value;
      }
    }

    [DataMember, ResumeField("Postcode"), Description("邮政编码")]
    public string Postcode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return postcode;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        postcode = value;
      }
    }

    /// <summary>
    /// Kept as text, so a value with a range or a unit suffix is stored unchanged; any arithmetic
    /// on it needs parsing first.
    /// </summary>
    [DataMember, ResumeField("YearsOfWorkExperience"), Description("工作年限")]
    public string YearsOfWorkExperience
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return yearsOfWorkExperience;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        yearsOfWorkExperience = value;
      }
    }

    /// <summary>
    /// Like Id and UserId, this is a plain integer with no ResumeField or Description tag, and it
    /// is 0 on a new object until set.
    /// </summary>
    [DataMember]
    public int ResumeId
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return resumeId;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        resumeId = value;
      }
    }

    /// <summary>
    /// Keyed PersonalInformationOtherInfo rather than OtherInfo. This keeps it apart from
    /// RawProjectExperience.OtherInfo, keyed ProjectExperienceOtherInfo, even though both
    /// properties share the same name.
    /// </summary>
    [DataMember, ResumeField("PersonalInformationOtherInfo"), Description("其他信息")]
    public string OtherInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return otherInfo;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        otherInfo = value;
      }
    }

    /// <summary>
    /// Has no DataMember attribute; the serializer reaches it through the IExtensibleDataObject
    /// interface instead.
    /// </summary>
    public ExtensionDataObject ExtensionData
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return extensionData;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        extensionData = value;
      }
    }

    /// <summary>
    /// Objects created with new run the shared InitializeRuntime first, then InitializeInstance on
    /// this object. DataContractSerializer builds instances without running constructors, so
    /// objects obtained by deserialization skip both calls.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public RawPersonalInformation()
    {
      InitializeRuntime();
      InitializeInstance(this);
    }
    /// <summary>
    /// Static and internal, yet the constructor invokes it on every construction, so it runs once
    /// per object built with new rather than once per type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeRuntime()
    {
      RuntimeInitializer.Initialize();
    }
  }
}
