/*
 * Describes roles scoped by employer and by a role type, and links roles to operations through
 * RoleId and OperId pairs for each employer.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public class Usyrole
    {
        public int Id { get; set; }

        /// <summary>
        /// Data annotation validation rejects an empty Name and one longer than 50 characters.
        /// </summary>
        [StringLength(50, ErrorMessage = "角色名称长度必须小于50个字符")]
        [Required(ErrorMessage = "角色名称不能为空")]
        public string Name { get; set; }

        [StringLength(1000, ErrorMessage = "角色名称长度必须小于1000个字符")]
        public String Description { get; set; }

        public int EmployerId { get; set; }

        public RoleType RoleType { get; set; }
    }

    public class UsyroleOper
    {
        public int Id { get; set; }

        public int RoleId { get; set; }

        public int OperId { get; set; }

        public int EmployerId { get; set; }
    }
}
