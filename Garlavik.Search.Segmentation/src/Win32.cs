/*
 * Parses a fixed-width digit string into a SYSTEMTIME-shaped struct and sets the machine's local
 * clock through the Kernel32 SetLocalTime call. It reports success as a boolean.
 */
using System;
using System.Runtime.InteropServices;

namespace Garlavik.Search.Segmentation
{
    /// <summary>
    /// Field order and 16-bit width match the Win32 SYSTEMTIME layout that the imports marshal by
    /// reference, so reordering or resizing the fields breaks the native calls.
    /// </summary>
    public struct SystemTime
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMiliseconds;
    }

    public class Win32
    {
        [DllImport("Kernel32.dll")]
        private static extern bool SetSystemTime(ref SystemTime sysTime);

        [DllImport("Kernel32.dll")]
        private static extern bool SetLocalTime(ref SystemTime sysTime);

        [DllImport("Kernel32.dll")]
        private static extern void GetSystemTime(ref SystemTime sysTime);

        [DllImport("Kernel32.dll")]
        private static extern void GetLocalTime(ref SystemTime sysTime);

        /// <summary>
        /// 设置当地系统时间
        /// </summary>
        /// <param name="timestr"></param>
        /// <returns></returns>
        public static Boolean SetLocalTimeByStr(string timestr)
        {
            Boolean returnValue = false;
            SystemTime st = new SystemTime();
            string sysTimeStr = timestr.Trim();
            // Expects 14 digits after trimming: 4 for the year, then 2 each for month, day, hour,
            // minute and second. A shorter string throws ArgumentOutOfRangeException and a
            // non-digit throws FormatException; both happen before the try and reach the caller.
            // wDayOfWeek and wMiliseconds stay 0.
            st.wYear = Convert.ToUInt16(sysTimeStr.Substring(0, 4));
            st.wMonth = Convert.ToUInt16(sysTimeStr.Substring(4, 2));
            st.wDay = Convert.ToUInt16(sysTimeStr.Substring(6, 2));
            st.wHour = Convert.ToUInt16(sysTimeStr.Substring(8, 2));
            st.wMinute = Convert.ToUInt16(sysTimeStr.Substring(10, 2));
            st.wSecond = Convert.ToUInt16(sysTimeStr.Substring(12, 2));
            try
            {
                // A refused change comes back as false rather than an exception; only exceptions
                // thrown by the call itself are caught and written to the console.
                returnValue = SetLocalTime(ref st);
            }
            catch (Exception ex)
            {
                Console.WriteLine("SetLocalTime函数执行异常" + ex.Message);
            }

            return returnValue;
        }
    }
}
