namespace VideoReview.Tests
{
    using System;
    using System.Collections.Generic;
    using ObsaDex.ExtensibilityFramework.Plugins;
    using Xunit;

    public class PreparerTests
    {
        /// <summary>
        /// Stands in for the browser dialog: ShowDialog lets the "page" answer through the
        /// scripting object, as window.external would.
        /// </summary>
        private sealed class Displayer : IWebBrowserDialogDisplayer
        {
            private VideoReviewObjectForScripting _page;

            public List<string> Events { get; } = new List<string>();

            public Action<VideoReviewObjectForScripting> Page { get; set; } = page => { };

            public void Init(IVideoReviewWebListener webListener) => _page = new VideoReviewObjectForScripting(webListener);
            public void LoadUrl(string url) => Events.Add("load " + url);
            public void CloseDialog() => Events.Add("close");

            public void ShowDialog()
            {
                Events.Add("show");
                Page(_page);
            }
        }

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
            var (preparer, events) = Preparer(page => { page.VideoReviewSignin(); page.VideoReviewCancel(); }, null);
            preparer.Prepare();

            Assert.Equal(VideoReviewPreparationStatus.Canceled, preparer.VideoReviewPreparationStatus);
            Assert.Null(preparer.VideoReviewShareData);
            Assert.Equal(new[] { "load https://videoreview.dev.example/review/videoreviewpresignin", "no cookies", "show", "load https://videoreview.dev.example/review/videoreviewshareoptions", "close", "end session" }, events);
        }

        [Fact]
        public void DialogClosedWithoutAnAnswerIsCancelled()
        {
            var (preparer, _) = Preparer(page => { }, "token");
            preparer.Prepare();
            Assert.Equal(VideoReviewPreparationStatus.Canceled, preparer.VideoReviewPreparationStatus);
        }
    }
}
