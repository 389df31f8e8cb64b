/*
 * Mirrors a native per-word result record made of eight 32-bit integers at explicit offsets 0
 * through 28, 32 bytes in total. These offsets must match the native layout exactly for the array
 * fill to marshal correctly.
 */
using System;
using System.Runtime.InteropServices;

namespace Garlavik.Search.Segmentation
{
    #region 接口/结构
    /// 返回结果
    [StructLayout(LayoutKind.Explicit)]
    public struct result_t
    {
        [FieldOffset(0)]
        public Int32 start;//分词的起始位置

        [FieldOffset(4)]
        public Int32 length;//分词长度

        [FieldOffset(8)]
        public Int32 sPos;//词性索引

        [FieldOffset(12)]
        public Int32 sPosLow;//词性防止溢出

        [FieldOffset(16)]
        public Int32 POS_id;//词性标志对一个词的内部编码

        [FieldOffset(20)]
        public Int32 word_ID;//词ID，==-1则是未登录词

        [FieldOffset(24)]
        public Int32 word_type;//词的类型，分词是否超出字典类型

        [FieldOffset(28)]
        public Int32 weight;//字典中的权值
    }
    #endregion 接口/结构
}
