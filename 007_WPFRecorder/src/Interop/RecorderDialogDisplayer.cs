using WPFRecorder.RecordingUI;

namespace WPFRecorderInterop
{
    /// <summary>
    /// The recorder's way in: shows the recording window for a view model and closes it.
    /// </summary>
    public class RecorderDialogDisplayer : IRecorderDialogDisplayer
    {
        private RecordingWindow _recordingWindow;

        /// <summary>
        /// One window at a time: a window still open is closed first.
        /// </summary>
        public void CreateAndShowRecordingWindow(RecorderWindowViewModel vm)
        {
            CloseRecordingWindow();
            _recordingWindow = new RecordingWindow(vm);
            _recordingWindow.Show();
        }

        public void CloseRecordingWindow()
        {
            _recordingWindow?.Close();
            _recordingWindow = null;
        }
    }
}
