/*
 * UserInfo holds a candidate's personal, identity and contact details, and the DataContract
 * attributes decide which of them are serialized. Id, ResumeId, HighestDegree and
 * IsRepeatResumeByIDNumber have no DataMember, so they are left out of the data contract. Name
 * falls back to NameEn whenever its own backing field is empty. GetFeatureCode hashes several
 * identifying fields into one string. ToHtml HTML-encodes the free-text fields in place, and it
 * does so only once per object. Because ToHtml rewrites Name, NameEn and Phone, a feature code
 * computed before encoding differs from one computed after it whenever those values contain
 * characters such as "&".
 */
using System;
using System.Runtime.Serialization;
using System.Web;
using Garlavik.Ats.Common.Utils;
using Garlavik.Category.Model;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// With DataContract, a data contract serializer writes only the members marked DataMember, and
    /// this includes the private IsHtml property.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class UserInfo
    {
        /// <summary>用户ID</summary>
        public int Id { get; set; }

        /// <summary>简历ID</summary>
        public int ResumeId { get; set; }

        /// <summary>姓名（中文）</summary>
        [DataMember]
        public string Name
        {
            get
            {
                // An empty backing field yields NameEn instead. For example, with name "" and
                // NameEn "Li Lei", the getter returns "Li Lei".
                return string.IsNullOrEmpty(this.name)? this.NameEn:this.name;
            }
            set {
                // Assigning null or "" does not clear the name, because the getter then falls back
                // to NameEn.
                this.name = value;
            }
        }

        /// <summary>姓名（英文）</summary>
        [DataMember]
        public string NameEn { get; set; }

        /// <summary>邮箱</summary>
        [DataMember]
        public string Email { get; set; }

        /// <summary>身高</summary>
        [DataMember]
        public double? Height { get; set; }

        /// <summary>住房要求</summary>
        [DataMember]
        public string HousingRequirement { get; set; }

        /// <summary>个人主页/博客</summary>
        [DataMember]
        public string HomePage { get; set; }

        /// <summary>年龄</summary>
        [DataMember]
        public int? Age { get; set; }

        /// <summary>民族</summary>
        [DataMember]
        public int? Nation { get; set; }

        /// <summary>政治面貌</summary>
        [DataMember]
        public int? Political { get; set; }

        /// <summary>性别</summary>
        [DataMember]
        public int? Sex { get; set; }

        /// <summary>
        /// Sex code 1 gives "男" and 2 gives "女". Any other code, or a null Sex, gives an empty
        /// string.
        /// </summary>
        public string GetGenderName()
        {
            return
                Sex.HasValue
                    ? (Sex.Value.Equals(1)
                           ? "男"
                           : (Sex.Value.Equals(2)
                                  ? "女"
                                  : string.Empty))
                    : string.Empty;
        }

        /// <summary>
        /// Uses the same codes as GetGenderName: 1 gives "Male", 2 gives "Female", and anything
        /// else gives an empty string.
        /// </summary>
        public string GetGenderNameEn()
        {
            return
                Sex.HasValue
                    ? (Sex.Value.Equals(1)
                           ? "Male"
                           : (Sex.Value.Equals(2)
                                  ? "Female"
                                  : string.Empty))
                    : string.Empty;
        }

        /// <summary>出生日期</summary>
        [DataMember]
        public DateTime? Birthday { get; set; }

        /// <summary>婚否</summary>
        [DataMember]
        public int? Marriage { get; set; }

        /// <summary>户口</summary>
        [DataMember]
        public int? HukouId { get; set; }

        /// <summary>国籍</summary>
        [DataMember]
        public int? NationalityId { get; set; }

        /// <summary>身份证件类型</summary>
        [DataMember]
        public int? DocumentTypeId { get; set; }

        /// <summary>身份证件号码</summary>
        [DataMember]
        public string DocumentNumber { get; set; }

        /// <summary>固定电话</summary>
        [DataMember]
        public string Phone { get; set; }

        /// <summary>手机号码</summary>
        [DataMember]
        public string AlternativePhone { get; set; }

        /// <summary>国家</summary>
        [DataMember]
        public int? CountryId { get; set; }

        /// <summary>省/州</summary>
        [DataMember]
        public int? ProvinceId { get; set; }

        /// <summary>市</summary>
        [DataMember]
        public int? CityId { get; set; }

        /// <summary>地址</summary>
        [DataMember]
        public string Address { get; set; }

        /// <summary>地址-英文</summary>
        [DataMember]
        public string AddressEn { get; set; }

        /// <summary>邮编</summary>
        [DataMember]
        public string Postcode { get; set; }

        /// <summary>照片</summary>
        [DataMember]
        public string Photo { get; set; }

        /// <summary>工作年限</summary>
        [DataMember]
        public int? WorkYears { get; set; }

        /// <summary>手机入库日期（no use）</summary>
        [DataMember]
        public DateTime AccessionDate { get; set; }

        /// <summary>最高学历（扩展字段）</summary>
        public int? HighestDegree { get; set; }

        /// <summary>
        /// Because IsHtml is a DataMember, the encoded state travels with a serialized copy. ToHtml
        /// on the deserialized object therefore does not encode the text again.
        /// </summary>
        [DataMember]
        private bool IsHtml { get; set; }

        /// <summary>民族</summary>
        [DataMember]
        public string Ethnic { get; set; }

        /// <summary>身份证号（扩展字段）</summary>
        [DataMember]
        public string IDNumber { get; set; }

        /// <summary>身份证地址（扩展字段）</summary>
        [DataMember]
        public string IDAddress { get; set; }


        public bool IsRepeatResumeByIDNumber { get; set; }

        public string GetFeatureCode()
        {
            // Null values format as empty text. Birthday is formatted with the current culture, so
            // the same date can hash differently under different cultures. Name is read through
            // its getter, so an empty name with NameEn "Tom" contributes "TomTom".
            var hashCode = Md5HashHelper.ComputeHash(string.Format("{0}{1}{2}{3}{4}{5}", this.Name, this.NameEn, this.Sex, this.Birthday, this.Phone, this.CityId));

            return hashCode;
        }

        /// <summary>
        /// Starts empty rather than null, so Name reports NameEn until a name is assigned.
        /// </summary>
        private string name = string.Empty;
        public void ToHtml()
        { 
            // Skipping when already encoded keeps a second call from double-encoding, which would
            // turn "&" into "&amp;amp;".
            if(IsHtml)
                return;

            // Null or empty fields are skipped and left exactly as they were.
            if (!string.IsNullOrEmpty(Address)) Address = HttpUtility.HtmlEncode(Address);
            if (!string.IsNullOrEmpty(AddressEn)) AddressEn = HttpUtility.HtmlEncode(AddressEn);
            if (!string.IsNullOrEmpty(AlternativePhone)) AlternativePhone = HttpUtility.HtmlEncode(AlternativePhone);
            if (!string.IsNullOrEmpty(DocumentNumber)) DocumentNumber = HttpUtility.HtmlEncode(DocumentNumber);
            if (!string.IsNullOrEmpty(Email)) Email = HttpUtility.HtmlEncode(Email);
            if (!string.IsNullOrEmpty(HomePage)) HomePage = HttpUtility.HtmlEncode(HomePage);
            if (!string.IsNullOrEmpty(HousingRequirement)) HousingRequirement = HttpUtility.HtmlEncode(HousingRequirement);
            // Name is read through its getter. When the backing field is empty, the encoded NameEn
            // is copied into it. For example, with name "" and NameEn "A&B", both end up as
            // "A&amp;B".
            if (!string.IsNullOrEmpty(Name)) Name = HttpUtility.HtmlEncode(Name);
            if (!string.IsNullOrEmpty(NameEn)) NameEn = HttpUtility.HtmlEncode(NameEn);
            if (!string.IsNullOrEmpty(Phone)) Phone = HttpUtility.HtmlEncode(Phone);
            if (!string.IsNullOrEmpty(Photo)) Photo = HttpUtility.HtmlEncode(Photo);
            if (!string.IsNullOrEmpty(Postcode)) Postcode = HttpUtility.HtmlEncode(Postcode);            

            // The flag is set only after every field has been encoded.
            IsHtml = true;
        }
    }
}
