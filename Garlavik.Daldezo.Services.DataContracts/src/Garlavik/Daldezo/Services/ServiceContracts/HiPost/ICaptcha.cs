using System;
using System.ServiceModel;
using Garlavik.Daldezo.Services.DataContracts.HiPost;

namespace Garlavik.Daldezo.Services.ServiceContracts.HiPost
{   
    /// <summary>
    /// 作为简历群发器的验证码服务接口。
    /// </summary>
    [ServiceContract(Namespace = "http://schemas.daldezo.com/2011/01/Common/HiPost")]
    public interface ICaptcha
    {
        /// <summary>
        /// 判断所制定的 <see cref="PostSite"/> 是否需要输入验证码。
        /// </summary>
        /// <param name="site"><see cref="PostSite"/> 的名字。</param>
        /// <returns>布尔值，<see langword="true"/> 表示需要，否则为 <see langword="false"/>。</returns>
        /// <exception cref="ArgumentNullException">如果 <paramref name="site"/> 为 <see langword="null"/>。</exception>
        /// <exception cref="ArgumentException">如果 <paramref name="site"/> 的值无效。</exception>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        bool NeedCaptcha(PostSite site);

        /// <summary>
        /// 获取所指定的 <see cref="PostSite"/> 上的验证码。
        /// </summary>
        /// <param name="site"><see cref="PostSite"/> 的名字。</param>
        /// <returns>验证码图片。</returns>
        /// <exception cref="ArgumentNullException">如果 <paramref name="site"/> 为 <see langword="null"/>。</exception>
        /// <exception cref="ArgumentException">如果 <paramref name="site"/> 的值无效。</exception>
        [OperationContract]
        [FaultContract(typeof(ArgumentNullException))]
        [FaultContract(typeof(ArgumentException))]
        GeneralPostedResponse GetCaptcha(PostSite site);
    }
}
