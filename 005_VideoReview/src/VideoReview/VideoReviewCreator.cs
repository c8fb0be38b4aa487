/*
 * Creates a review in three steps. It adds the uploaded file id under MediaSource to the share
 * JSON, posts that to the review endpoint for the named environment, and opens the RedirectUri
 * from the reply in the browser.
 */
using System;

namespace VideoReview
{
    public class VideoReviewCreator
    {
        private const string MediaSourceKey = "MediaSource";
        private const string RedirectUriKey = "RedirectUri";

        public void Create(IJsonService jsonService, IHttpService httpService, IBrowserService browserService, string serverEnvironment, string accessToken, string videoReviewShareContent, string fileId)
        {
            if(jsonService == null){ throw new ArgumentNullException(nameof(jsonService));}
            if(httpService == null){ throw new ArgumentNullException(nameof(httpService));}
            if(browserService == null){ throw new ArgumentNullException(nameof(browserService));}

            string requestBody = jsonService.Add(videoReviewShareContent, MediaSourceKey, fileId);
            string fullUri = VideoReviewApiAddress.GetBaseAddress(ObsaDex.WPF.Server.FromString(serverEnvironment)) + VideoReviewApiAddress.VideoReviewCreateRequestUri;
            string response = httpService.Post(accessToken, fullUri, requestBody);
            // After a failed post the response is empty, so GetValue returns an empty string and
            // Launch ignores it, and nothing opens.
            var redirectUri = jsonService.GetValue(response, RedirectUriKey);
            browserService.Launch(redirectUri);
        }
    }
}
