using System;

namespace Garlavik.Ats.Model
{
    /// <summary>
    /// 系统功能
    /// </summary>
    [Serializable]
    public class Function
    {
    }
}
