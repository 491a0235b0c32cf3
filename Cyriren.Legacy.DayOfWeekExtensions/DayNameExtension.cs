/*
 * Names a day in the calling thread's current culture, then applies FirstCharToUpper.
 */
using Cyriren.Legacy.StringExtensions;
using System;
using System.Threading;

namespace Cyriren.Legacy.DayOfWeekExtensions
{
    public static class DayNameExtension
    {
        /// <summary>
        /// The culture is read on every call, so results can differ between threads.
        /// </summary>
        public static string DayName(this DayOfWeek dayOfWeek) =>
            Thread.CurrentThread.CurrentCulture.DateTimeFormat.GetDayName(dayOfWeek).FirstCharToUpper();
    }
}
