/*
 * Declares picture categories, with Unknown as the zero default.
 */
namespace Garlavik.DocumentExtractService.Contract
{
	public enum PictureCategory
	{
		Unknown = 0x0,
		/// <summary>
		/// Implicitly numbered 1, the value after Unknown.
		/// </summary>
		Portrait
	}
}
