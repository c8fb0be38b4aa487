/*
 * Contract for opening a recording window for a RecorderWindowViewModel and closing it.
 */
namespace WPFRecorder.RecordingUI
{
    public interface IRecorderDialogDisplayer
    {
        void CreateAndShowRecordingWindow(RecorderWindowViewModel vm);
        void CloseRecordingWindow();
    }
}
