/*
 * Checks Chinese mainland identity numbers: 18-character numbers must pass digit, region, birth
 * date and weighted check-character tests, and 15-digit numbers pass digit, region and birth date
 * tests only.
 */
using System;
using System.Collections.Generic;

namespace Garlavik.Common {
    public static class IdCard {
        #region public methods
        #region 验证身份证号码
        public static bool Validate(string idNumber) {
            return Validate(idNumber, false);
        }
        /// <param name="only18">仅验证18位及以上号码</param>
        public static bool Validate(string idNumber, bool only18) {
            // A null idNumber throws NullReferenceException here, and any length other than 15 or
            // 18 returns false.
            if (idNumber.Length == 18) {//18位中国大陆的身份证号码
                return Validate18(idNumber);
            }
            return idNumber.Length == 15 && !only18 && Validate15(idNumber);
        }
        #endregion

        #region validate 15
        /// <summary>
        /// 验证15位的身份证号码
        /// </summary>
        /// <param name="idNumber">15位身份证代码</param>
        private static bool Validate15(string idNumber) {
            long n = 0;
            // The value must be at least 10^14, so a number with a leading zero is rejected.
            if (!long.TryParse(idNumber, out n) || n < Math.Pow(10, 14)) return false;//数字验证
            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            // The first two digits must appear as a region code in the x-separated list.
            if (address.IndexOf(idNumber.Remove(2)) == -1) return false;//省份验证
            // Digits 6 to 11 are YYMMDD, so "850312" becomes "85-03-12" before TryParse.
            string birth = idNumber.Substring(6, 6).Insert(4, "-").Insert(2, "-");
            DateTime time = new DateTime();
            if (!DateTime.TryParse(birth, out time)) return false;//生日验证
            return true;
        }
        #endregion

        #region validate 18
        /// <summary>
        /// 验证18位的身份证号码
        /// </summary>
        /// <param name="idNumber">18位身份证号码</param>
        private static bool Validate18(string idNumber) {
            long n = 0;
            // The first 17 characters must be digits forming at least 10^16, and only the last
            // character may also be x or X.
            if (long.TryParse(idNumber.Remove(17), out n) == false
                || n < Math.Pow(10, 16) || long.TryParse(idNumber.Replace('x', '0').Replace('X', '0'), out n) == false) {
                return false;//数字验证
            }
            string address = "11x22x35x44x53x12x23x36x45x54x13x31x37x46x61x14x32x41x50x62x15x33x42x51x63x21x34x43x52x64x65x71x81x82x91";
            if (address.IndexOf(idNumber.Remove(2)) == -1) {
                return false;//省份验证
            }
            // Digits 6 to 13 are YYYYMMDD, so "19850312" becomes "1985-03-12".
            string birth = idNumber.Substring(6, 8).Insert(6, "-").Insert(4, "-");
            DateTime time = new DateTime();
            if (DateTime.TryParse(birth, out time) == false) {
                return false;//生日验证
            }
            string[] arrVarifyCode = ("1,0,x,9,8,7,6,5,4,3,2").Split(',');
            string[] wi = ("7,9,10,5,8,4,2,1,6,3,7,9,10,5,8,4,2").Split(',');
            char[] ai = idNumber.Remove(17).ToCharArray();
            int totalmulAiWi = 0;
            // Each of the first 17 digits is multiplied by its weight and the products are summed.
            for (int i = 0; i < 17; i++) {
                totalmulAiWi = totalmulAiWi + int.Parse(wi[i]) * int.Parse(ai[i].ToString());
            }
            int modValue = -1;
            Math.DivRem(totalmulAiWi, 11, out modValue);
            // The remainder of the sum mod 11 picks the expected check character: a sum of 189
            // leaves 2, which requires "x". Lowercasing lets both x and X pass.
            if (arrVarifyCode[modValue] != idNumber.Substring(17, 1).ToLower()) {
                return false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}
