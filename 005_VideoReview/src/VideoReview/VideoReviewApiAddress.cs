/*
 * Supplies the review service base address for a server environment, plus two relative paths to
 * append to it. A non-empty VIDEOREVIEW_REVIEW_URL environment variable takes precedence over the
 * environment choice.
 */
using System;

namespace VideoReview
{
    public static class VideoReviewApiAddress
    {
        /// <summary>
        /// Each address ends in a slash, so the relative paths below can be appended directly.
        /// </summary>
        private static readonly String Development = @"https://videoreview.dev.example/";
        private static readonly string Stage = @"https://videoreview.stage.example/";
        private static readonly string Live = @"https://videoreview.live.example/";

        /// <summary>
        /// An unknown environment yields an empty string, so appending VideoReviewCreateRequestUri
        /// then gives only the relative path.
        /// </summary>
        public static string GetBaseAddress(ObsaDex.WPF.Server.Environment serverEnvironment)
        {
            // Setting for runs against a stand-in server (e.g. http://127.0.0.1:5080/); unset, the
            // fixed addresses below apply.
            var overridden = System.Environment.GetEnvironmentVariable("VIDEOREVIEW_REVIEW_URL");
            if (!string.IsNullOrEmpty(overridden))
            {
                return overridden;
            }

            switch (serverEnvironment)
            {
                case ObsaDex.WPF.Server.Environment.Development:
                    return VideoReviewApiAddress.Development;

                case ObsaDex.WPF.Server.Environment.Stage:
                    return VideoReviewApiAddress.Stage;

                case ObsaDex.WPF.Server.Environment.Live:
                    return VideoReviewApiAddress.Live;
                default:
                    return string.Empty;
            }
        }

        public static string VideoReviewCreateRequestUri
        {
            get
            {
                return "api/v1/camtasia/reviews";
            }
        }

        public static string ReviewUri
        {
            get
            {
                return "review/";
            }
        }
    }
}
