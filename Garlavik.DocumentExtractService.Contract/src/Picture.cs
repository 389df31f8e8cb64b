/*
 * Serializable picture holding its bytes, extension, pixel size, category and tag, plus a list of
 * related Picture objects.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.DocumentExtractService.Contract
{
	/// <summary>
	/// 提取的图片；RelatedPictures 为按配置尺寸压缩的副本，Tag 为该尺寸的名称
	/// </summary>
	[DataContract]
	public class Picture
	{
		/// <summary>
		/// RelatedPictures starts empty, not null, so a new picture can take copies through Add.
		/// </summary>
		public Picture()
		{
			RelatedPictures = new List<Picture>();
		}

		[DataMember]
		public byte[] Data { get; set; }

		[DataMember]
		public string Extension { get; set; }

		[DataMember]
		public int Width { get; set; }

		[DataMember]
		public int Height { get; set; }

		[DataMember]
		public PictureCategory PictureCategory { get; set; }

		[DataMember]
		public string Tag { get; set; }

		[DataMember]
		public List<Picture> RelatedPictures { get; set; }
	}
}
