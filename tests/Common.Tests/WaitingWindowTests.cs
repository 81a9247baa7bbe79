using System;
using System.Threading;
using ELSAVIO.Common;
using Xunit;

namespace Common.Tests
{
    /// <summary>WaitingWindow: the progress window on a thread of its own comes and goes as its callers ask.</summary>
    public class WaitingWindowTests
    {
        public WaitingWindowTests()
        {
            _ = Install.CommonUserPath;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
            return condition();
        }

        [Fact]
        public void HiddenWithinItsDelay_ItNeverShows_AndTheNextShowShowsAgain()
        {
            WaitingWindow.SetTitleTextDelayAndShow("Drawing Animation", string.Empty, 1000);
            WaitingWindow delayed = WaitingWindow.Instance;
            bool shown = false;
            delayed.Shown += (sender, e) => shown = true;
            // The job ends while the window's thread waits out the delay.
            Thread.Sleep(100);
            WaitingWindow.Hide();
            Assert.True(WaitFor(() => delayed.IsDisposed));
            Assert.False(shown);

            WaitingWindow.SetTitleTextAndShow("Importing Import.csv", "Loading...");
            WaitingWindow next = WaitingWindow.Instance;
            Assert.True(WaitFor(() => next.Visible));
            WaitingWindow.Hide();
            Assert.True(WaitFor(() => next.IsDisposed));
        }

        [Fact]
        public void ShownAndHiddenAtOnce_EachWindowCloses()
        {
            // A short import: the window is asked for and sent away again straight after.
            for (int i = 0; i < 5; i++)
            {
                WaitingWindow.SetTitleTextAndShow("Importing Import.csv", "Loading...");
                WaitingWindow window = WaitingWindow.Instance;
                WaitingWindow.SetProgressBarMaximum(4);
                WaitingWindow.Hide();
                Assert.True(WaitFor(() => window.IsDisposed));
                Assert.False(WaitingWindow.Active);
            }
        }
    }
}
