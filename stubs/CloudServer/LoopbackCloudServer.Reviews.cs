// Stand-in for the video review server: reviews made from the share data that the review site's
// share page gave the plug-in, plus that share page itself.
namespace CloudServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Newtonsoft.Json.Linq;

    public partial class LoopbackCloudServer
    {
        private readonly Dictionary<string, JObject> _reviews = new Dictionary<string, JObject>();

        /// <summary>
        /// Copies of the reviews held.
        /// </summary>
        public IList<JObject> Reviews
        {
            get
            {
                lock (_lock)
                {
                    return _reviews.Values.Select(r => (JObject)r.DeepClone()).ToArray();
                }
            }
        }

        private void RouteReviews()
        {
            Route("POST", "api/v1/[^/]+/reviews", Authorized(CreateReview));
            Route("GET", "review/(?<id>[^/]+)", ReviewPage);
        }

        /// <summary>
        /// A review needs the share data as a JSON object whose MediaSource names a stored file;
        /// it answers 201 with the review's address.
        /// </summary>
        private Reply CreateReview(Call call)
        {
            var review = call.JsonObject();
            var mediaSource = Str(review, "MediaSource");
            if (mediaSource == null)
            {
                return Message(400, "share data with a MediaSource is required");
            }
            if (!_files.TryGetValue(mediaSource, out var file) || !file.IsReady)
            {
                return Message(422, "MediaSource is no stored file");
            }
            var id = NewId("review-");
            review["Id"] = id;
            review["Owner"] = call.UserId;
            review["ContentUrl"] = ContentUrl(file);
            _reviews[id] = review;
            return Json(201, new JObject { ["RedirectUri"] = BaseUrl + "review/" + id });
        }

        /// <summary>
        /// A review reads back as JSON; the two page names give the share page, whose script
        /// answers the plug-in through window.external.
        /// </summary>
        private Reply ReviewPage(Call call)
        {
            if (_reviews.TryGetValue(call.Id, out var review))
            {
                return Json(200, review);
            }
            if (call.Id != "videoreviewshareoptions" && call.Id != "videoreviewpresignin")
            {
                return Message(404, "unknown review");
            }
            var action = call.Id == "videoreviewpresignin"
                ? "<button onclick=\"window.external.VideoReviewSignin()\">Sign in</button>"
                : "<input id=\"t\" value=\"Review\"> <button onclick=\"window.external.VideoReviewShared(JSON.stringify({Title: document.getElementById('t').value}))\">Share</button>";
            var page = "<!DOCTYPE html><html><head><meta http-equiv=\"X-UA-Compatible\" content=\"IE=edge\"><title>Video review</title></head><body>"
                       + action + " <button onclick=\"window.external.VideoReviewCancel()\">Cancel</button></body></html>";
            return new Reply(200, Encoding.UTF8.GetBytes(page), "text/html; charset=utf-8");
        }
    }
}
