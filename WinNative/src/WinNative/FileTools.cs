using System;

namespace WinNative
{
    public class FileTools
    {
        /// <summary>
        /// The given moment, taken as UTC, as a Windows file time: 100-nanosecond intervals since
        /// 1601-01-01 UTC.
        /// </summary>
        public long TestGetTime(int year, int month, int day, int hours, int min, int secounds)
        {
            return new DateTime(year, month, day, hours, min, secounds, DateTimeKind.Utc).ToFileTimeUtc();
        }
    }
}
