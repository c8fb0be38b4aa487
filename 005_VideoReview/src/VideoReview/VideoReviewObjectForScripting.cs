/*
 * COM-visible object whose three methods forward calls made through COM, such as from a browser's
 * script object, straight to the listener. The listener must be non-null at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace VideoReview
{
    [ComVisible(true)]
    public class VideoReviewObjectForScripting
    {
        private readonly IVideoReviewWebListener _webListener;

        public VideoReviewObjectForScripting(IVideoReviewWebListener webListener)
        {
            if(webListener == null)
            {
                throw new ArgumentNullException(nameof(webListener));
            }
            _webListener = webListener;
        }

        public void VideoReviewCancel()
        {
            _webListener.VideoReviewCancel();
        }

        public void VideoReviewSignin()
        {
            _webListener.VideoReviewSignin();
        }

        public void VideoReviewShared(string json)
        {
            _webListener.VideoReviewShared(json);
        }
    }
}
