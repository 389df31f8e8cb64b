namespace Garlavik.Ats.Model.Permissions
{
    /// <summary>
    /// Starts at 1, so a default 0 matches no member, not even NoPermissions.
    /// </summary>
    public enum PermissionsType
    {
        /// <summary>
        /// 没有任何权限
        /// </summary>
        NoPermissions = 1,

        /// <summary>
        /// 职位公开类型(已发布)
        /// </summary>
        JobIsPublic = 2,

        /// <summary>
        /// 职位所有人
        /// </summary>
        IsJobCreator = 3,

        /// <summary>
        /// 职位招聘专员
        /// </summary>
        IsJobRecruiter = 4,

        /// <summary>
        /// 流程合作伙伴
        /// </summary>
        IsProcessPartner = 5

    }
}
