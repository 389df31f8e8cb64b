using Garlavik.ComponentModel;

namespace Garlavik.DocumentExtractService.Contract
{
	/// <summary>
	/// 提取选项
	/// </summary>
	public enum ExtractOption
	{
		/// <summary>
		/// 不提取
		/// </summary>
		None = 0x0,
		/// <summary>
		/// 文本格式
		/// </summary>
		Text = 0x1,
		/// <summary>
		/// 图片格式
		/// </summary>
		Image
	}
}
