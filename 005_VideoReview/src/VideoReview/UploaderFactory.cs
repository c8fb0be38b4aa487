/*
 * Each call builds a fresh uploader from new factory, request helper and file wrapper instances.
 */
using OutputWebUtils;

namespace VideoReview
{
    public class UploaderFactory : IUploaderFactory
    {
        public IUploader CreateUploader()
        {
            return new VideoReviewUploader(new CloudServicesObjectFactory(), new RequestHelper(), new FileWrapper());
        }
    }
}
