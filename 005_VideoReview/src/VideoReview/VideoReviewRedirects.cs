/*
 * String constants naming the share-options and pre-sign-in redirect targets.
 */
namespace VideoReview
{
    public static class VideoReviewRedirects
    {
        public const string ShareOptions = "videoreviewshareoptions";
        public const string PreSignIn = "videoreviewpresignin";
    }
}
