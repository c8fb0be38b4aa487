/*
 * Starts the external editor executable on a recording file. The path comes from the editor path
 * provider, which reads under the local machine registry root. The file path is appended after
 * fixed switches inside double quotes, so a path containing spaces stays one argument. Any
 * exception from path lookup or process start is caught and dropped, so the method returns
 * normally and the caller gets no sign of failure.
 */
using EditionConstantsCS;
using Microsoft.Win32;
using SystemInterface.IO;
using System;
using System.Diagnostics;
using WPFSharedFiles;

namespace WPFRecorder.FileManager
{
    public class EditorLauncher
    {
        private readonly IFile _file;
        private readonly IEditorPathProvider _editorPathProvider;
        private readonly IProcessWrapper _processWrapper;

        public EditorLauncher(IFile file, IEditorPathProvider editorPathProvider, IProcessWrapper processWrapper)
        {
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _editorPathProvider = editorPathProvider ?? throw new ArgumentNullException(nameof(editorPathProvider));
            _processWrapper = processWrapper ?? throw new ArgumentNullException(nameof(processWrapper));
        }

        public void LaunchEditor(string trecFile)
        {
            try
            {
                var exePath = _editorPathProvider.EditorExePath(new RegistryKeyWrapper(Registry.LocalMachine));
                ProcessStartInfo processInfo = new ProcessStartInfo();
                processInfo.FileName = exePath;
                processInfo.Arguments = NeverTranslateNS.NeverTranslateClass.NeverTranslate("/r /e ") + NeverTranslateNS.NeverTranslateClass.NeverTranslate("\"") + trecFile + NeverTranslateNS.NeverTranslateClass.NeverTranslate("\"");
                _processWrapper.Start(processInfo);
            }
            catch
            {
            }
        }
    }
}
