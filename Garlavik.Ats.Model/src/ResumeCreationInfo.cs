/*
 * Records how and by whom a resume was created, for data contract serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Garlavik.Ats.Model
{
    [Serializable]
    [DataContract]
    public sealed class ResumeCreationInfo
    {
        /// <summary>
        /// Not a DataMember, so serialization leaves it out.
        /// </summary>
        public Int32 ID { get; set; }

        [DataMember]
        public Int32 ResumeID { get; set; }

        [DataMember]
        public String FillInMethod { get; set; }

        [DataMember]
        public String CreatedUserName { get; set; }

        [DataMember]
        public Int32? CreatedUserId { get; set; }

        [DataMember]
        public CreateResumeUserType CreatedUserType { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public Int32 EmployerID { get; set; }

        /// <summary>
        /// Builds a recruiter-created record from the user's Id and Name; ResumeID, EmployerID and
        /// CreatedDate keep their defaults of 0 and DateTime.MinValue. user must be non-null.
        /// </summary>
        public static ResumeCreationInfo Create(Usyuser user, String fillInMethod)
        {
            return new ResumeCreationInfo()
            {
                CreatedUserId = user.Id,
                CreatedUserName = user.Name,
                CreatedUserType = CreateResumeUserType.Recruiter,
                FillInMethod = fillInMethod,
            };
        }
    }
}
