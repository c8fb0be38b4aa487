/*
 * Callbacks from the review web page: sign-in, cancel, or shared with JSON.
 */
namespace VideoReview
{
    public interface IVideoReviewWebListener
    {
        void VideoReviewSignin();
        void VideoReviewCancel();
        void VideoReviewShared(string json);
    }
}
