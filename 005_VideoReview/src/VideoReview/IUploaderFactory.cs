/*
 * Contract for creating IUploader instances, which are disposable.
 */
namespace VideoReview
{
    public interface IUploaderFactory
    {
        IUploader CreateUploader();
    }
}
