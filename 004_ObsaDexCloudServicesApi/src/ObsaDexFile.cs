/*
 * Plain data holder with two settable strings, `Id` and `ContentUrl`.
 */
namespace ObsaDex.CloudServices.Api
{
    public class ObsaDexFile
    {
        public string Id { get; set; }
        public string ContentUrl { get; set; }
    }
}
