/*
 * Checks the page-based app's launch: the splash loads the company from the backend and shows the
 * home page, and when the backend starts stopped, Try Again reloads once Start has run.
 */
using Xunit;

namespace Magnet.Mobile.Tests
{
    public class StartTests
    {
        [Fact]
        public void The_splash_loads_the_company_and_shows_the_home_page_with_its_tiles()
        {
            using var backend = new Backend();
            // Phone returns the transcript of a session that sends these commands, with the first
            // screen at index 0.
            var run = backend.Phone("wait");

            Assert.Contains("SplashPage", run.Screens[0]);
            Assert.Contains("HomePage", run.Last);
            Assert.Contains("MenuAndOrderButton", run.Last);
            Assert.Contains("Label MoreTitleLabel \"More\"", run.Last);
        }

        [Fact]
        public void Without_the_backend_the_splash_offers_a_retry_that_loads_the_company_once_it_is_back()
        {
            using var backend = new Backend(start: false);
            using var phone = backend.Open();
            phone.Send("wait");
            Assert.True(phone.WaitFor("Try Again"));

            backend.Start();
            phone.Send("tap \"Try Again\"");
            phone.Send("wait");
            var run = phone.Quit();

            Assert.Contains("HomePage", run.Last);
        }
    }
}
