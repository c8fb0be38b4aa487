namespace ObsaDex.CloudServices.Api.SystemWrapper
{
    /// <summary>
    /// The read side of a stream: its length and sequential reads.
    /// </summary>
    public interface IReadOnlyStreamWrap
    {
        long Length { get; }
        int Read(byte[] buffer, int offset, int count);
        void Close();
    }
}
