/*
 * Result of preparing a video review: either successful or canceled.
 */
namespace VideoReview
{
    public enum VideoReviewPreparationStatus
    {
        Successful = 0,
        Canceled = 1
    }
}
