/*
 * Checks that CNetDateTime.ConvertIsoStringToDateTime reads "05.03.2020" as 5 March under the
 * de-DE culture. The thread's culture is switched for the call and restored in a finally block, so
 * an assertion failure still leaves later tests on the same thread with the culture they had
 * before.
 */
using System.Globalization;
using System.Threading;
using ELSAVIO.Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>CNetDateTime: date strings that are not in the ISO form.</summary>
    public class DateTimeTests
    {
        public DateTimeTests()
        {
            _ = Install.CommonUserPath;
        }

        [Fact]
        public void DayFirstDate_OnADayFirstMachine_KeepsDayAndMonth()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var date = CNetDateTime.ConvertIsoStringToDateTime("05.03.2020");
                Assert.Equal((2020, 3, 5), (date.Year, date.Month, date.Day));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }
    }
}
