/*
 * Drives VideoReviewPreparer through a Displayer whose scripted page answers inside ShowDialog.
 * The Displayer is wrapped in a cookieless dialog whose two callbacks write to the same event
 * list, so each test can check the final status, the share data and the exact order of page loads
 * and dialog steps.
 */
namespace VideoReview.Tests
{
    using System;
    using System.Collections.Generic;
    using ObsaDex.ExtensibilityFramework.Plugins;
    using Xunit;

    // This class and VideoReviewTests set VIDEOREVIEW_REVIEW_URL, so they run one after the other.
    [Collection("VIDEOREVIEW_REVIEW_URL")]
    public class PreparerTests
    {
        /// <summary>
        /// Clearing the review address keeps the ServerFixture's loopback address out of the page
        /// addresses asserted below. The access token decides whether the pre-sign-in page is
        /// loaded first, as the null-token test shows.
        /// </summary>
        private static (VideoReviewPreparer Preparer, List<string> Events) Preparer(Action<VideoReviewObjectForScripting> page, string accessToken)
        {
            Environment.SetEnvironmentVariable("VIDEOREVIEW_REVIEW_URL", null);
            var displayer = new Displayer { Page = page };
            var events = displayer.Events;
            var cookieless = new CookielessWebBrowserDialogWrapper(displayer, () => events.Add("no cookies"), () => events.Add("end session"));
            var host = new Host { AuthInfo = new OAuthAuthenticationInfo { AccessToken = accessToken } };
            return (new VideoReviewPreparer(cookieless, host, host), events);
        }

        [Fact]
        public void SharedPageGivesTheShareData()
        {
            var (preparer, events) = Preparer(page => page.VideoReviewShared("{\"Title\":\"Intro\"}"), "token");
            preparer.Prepare();

            Assert.Equal(VideoReviewPreparationStatus.Successful, preparer.VideoReviewPreparationStatus);
            Assert.Equal("{\"Title\":\"Intro\"}", preparer.VideoReviewShareData);
            Assert.Equal(new[] { "load https://videoreview.dev.example/review/videoreviewshareoptions", "no cookies", "show", "close", "end session" }, events);
        }

        [Fact]
        public void SignInLoadsTheShareOptionsAndCancelEndsPrepare()
        {
            // With no token the pre-sign-in page loads first. The page's sign-in answer then loads
            // the share options in the same dialog, and its cancel leaves no share data.
            var (preparer, events) = Preparer(page => { page.VideoReviewSignin(); page.VideoReviewCancel(); }, null);
            preparer.Prepare();

            Assert.Equal(VideoReviewPreparationStatus.Canceled, preparer.VideoReviewPreparationStatus);
            Assert.Null(preparer.VideoReviewShareData);
            Assert.Equal(new[] { "load https://videoreview.dev.example/review/videoreviewpresignin", "no cookies", "show", "load https://videoreview.dev.example/review/videoreviewshareoptions", "close", "end session" }, events);
        }

        [Fact]
        public void DialogClosedWithoutAnAnswerIsCancelled()
        {
            // A page that never answers lets the dialog close with no result, and that counts as
            // Canceled.
            var (preparer, _) = Preparer(page => { }, "token");
            preparer.Prepare();
            Assert.Equal(VideoReviewPreparationStatus.Canceled, preparer.VideoReviewPreparationStatus);
        }
    }
}
