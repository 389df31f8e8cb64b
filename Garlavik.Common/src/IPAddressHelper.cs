/*
 * Converts a dotted IPv4 string into its 32-bit unsigned value, big-endian.
 */
using System;

namespace Garlavik.Common {
    public static class IPAddressHelper {
        /// <summary>
        /// 将字符串形式的ip地址转换为4个字节形式
        /// </summary>
        public static uint ToUInt(string ipAddress) {
            // Null, empty or malformed input all fail the regex check and raise ArgumentException.
            if (!StringHelper.IsIPV4Address(ipAddress)) {
                throw new ArgumentException("ipAddress参数并非一个IP V4地址", "ipAddress");
            }
            var ipUnits = ipAddress.Split('.');
            uint ipUnit1 = uint.Parse(ipUnits[0]);
            uint ipUnit2 = uint.Parse(ipUnits[1]);
            uint ipUnit3 = uint.Parse(ipUnits[2]);
            uint ipUnit4 = uint.Parse(ipUnits[3]);
            return ipUnit1 * 256 * 256 * 256 + ipUnit2 * 256 * 256 + ipUnit3 * 256 + ipUnit4;
        }
    }
}
