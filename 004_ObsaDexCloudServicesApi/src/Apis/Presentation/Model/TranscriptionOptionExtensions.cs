/*
 * Gives the API text for a transcription option, which is the enum member name. An undefined
 * numeric value yields its digits instead.
 */
namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public static class TranscriptionOptionExtensions
    {
        public static string GetApiStringValue(this TranscriptionOption transcriptionOption)
        {
            return transcriptionOption.ToString();
        }
    }
}
