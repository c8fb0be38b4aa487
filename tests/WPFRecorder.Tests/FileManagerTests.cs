/*
 * Covers the recording file workflow. TempTrecFile makes a per-recording temp folder and registers
 * it with the gate, and TrecFileSaver moves a finished recording into the product documents folder
 * under a dated, de-duplicated name. EditorPathProvider reads the editor location from a registry
 * key, and EditorLauncher starts that editor through a process wrapper. The tests touch real files
 * and folders, so each cleans up in a finally block where it creates them.
 */
namespace WPFRecorder.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using EditionConstantsCS;
    using RecorderEngine;
    using SystemInterface.IO;
    using TestShared;
    using WPFRecorder.FileManager;
    using WPFSharedFiles;
    using Xunit;

    public class FileManagerTests
    {
        /// <summary>
        /// Stands in for process start-up: it keeps the last start info for inspection and, when
        /// Throw is set, throws instead of returning.
        /// </summary>
        private class FakeProcess : IProcessWrapper
        {
            public ProcessStartInfo Started;
            public bool Throw;

            public Process Start(ProcessStartInfo startInfo)
            {
                Started = startInfo;
                return Throw ? throw new InvalidOperationException() : (Process)null;
            }
        }

        [Fact]
        public void TempRecordingFileGetsItsOwnFolderAndIsDeletedWithIt()
        {
            var gate = new RecorderGate();
            var first = new TempTrecFile(new UniqueNameCreator(), new DirectoryWrap(), gate);
            var second = new TempTrecFile(new UniqueNameCreator(), new DirectoryWrap(), new RecorderGate());
            first.CreateTempTrecFile();
            second.CreateTempTrecFile();
            try
            {
                string folder = Path.GetDirectoryName(first.CurrentTempTrecFile);
                Assert.StartsWith(Path.Combine(Path.GetTempPath(), "trecRec"), folder);
                Assert.Equal("cs_recording.trec", Path.GetFileName(first.CurrentTempTrecFile));
                Assert.True(Directory.Exists(folder));
                // Two instances created back to back must not share a folder, even with separate
                // gates.
                Assert.NotEqual(folder, Path.GetDirectoryName(second.CurrentTempTrecFile));
                Assert.Equal(folder, gate.OutputPath);
                Assert.Equal(first.CurrentTempTrecFile, gate.TrecFileName);

                File.WriteAllText(first.CurrentTempTrecFile, "recording");
                // Deleting the folder must succeed while it still contains the recording file.
                first.DeleteTempFolder();
                Assert.False(Directory.Exists(folder));
            }
            finally
            {
                second.DeleteTempFolder();
            }
        }

        [Fact]
        public void SavingMovesTheRecordingToTheDocumentsFolderUnderAFreeName()
        {
            string documents = ProgramInfo.GetProductDocumentsPath();
            // Remembers whether the test created the documents folder, so the finally block
            // removes only a folder it made itself.
            bool made = !Directory.Exists(documents);
            Directory.CreateDirectory(documents);
            string expected = Path.Combine(documents, "Rec " + DateTime.Now.ToString("MM-dd-yy"));
            var saved = new List<string>();
            try
            {
                var saver = new TrecFileSaver(new UniqueNameCreator(), new FileWrap());
                for (int i = 0; i < 2; i++)
                {
                    string source = Path.GetTempFileName();
                    saved.Add(saver.SaveToDisk(source));
                    Assert.False(File.Exists(source));
                }

                // The second save with the same date-based name gets a " (2)" suffix instead of
                // overwriting the first.
                Assert.Equal(new[] { expected + ".trec", expected + " (2).trec" }, saved);
                Assert.All(saved, path => Assert.True(File.Exists(path)));
                // A source path that does not exist is expected to yield null rather than throw.
                Assert.Null(saver.SaveToDisk(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".trec")));
            }
            finally
            {
                saved.ForEach(path => File.Delete(path ?? string.Empty));
                if (made)
                {
                    Directory.Delete(documents);
                }
            }
        }

        [Fact]
        public void EditorPathComesFromTheRegistryOrFallsBackToTheDefault()
        {
            // Fake registry keys mirror the lookup: the root holds a subkey under this formatted
            // path, and that subkey holds the InstallExe value.
            string keyPath = string.Format(RecorderRegistryIdentifiers.REGISRY_KEY_FORMAT, ProductVersion.LegacyProductName, ProductVersion.CurrMajor);
            var install = new FakeRegistryKey();
            install.Values["InstallExe"] = @"D:\Editor\editor.exe";
            var root = new FakeRegistryKey();
            root.SubKeys[keyPath] = install;
            var withoutValue = new FakeRegistryKey();
            withoutValue.SubKeys[keyPath] = new FakeRegistryKey();

            Assert.Equal(@"D:\Editor\editor.exe", new EditorPathProvider().EditorExePath(root));
            // The subkey opened for the lookup must be closed once its value is read.
            Assert.True(install.Closed);
            Assert.Equal(EditorPathProvider.DefaultEditorExePath(), new EditorPathProvider().EditorExePath(withoutValue));
            // Both a subkey without the value and a root without the subkey fall back to the
            // default path.
            Assert.Equal(EditorPathProvider.DefaultEditorExePath(), new EditorPathProvider().EditorExePath(new FakeRegistryKey()));
            Assert.EndsWith(RecorderDefines.EditorExeName, EditorPathProvider.DefaultEditorExePath());
        }

        [Fact]
        public void LauncherStartsTheEditorWithTheRecordingAndSwallowsFailures()
        {
            var process = new FakeProcess();
            var launcher = new EditorLauncher(new FileWrap(), new EditorPathProvider(), process);
            launcher.LaunchEditor("/tmp/my rec.trec");

            // This machine has no install key, so the default path is used.
            Assert.Equal(EditorPathProvider.DefaultEditorExePath(), process.Started.FileName);
            // The path is wrapped in quotes so the space in it stays within one argument.
            Assert.Equal("/r /e \"/tmp/my rec.trec\"", process.Started.Arguments);

            process.Throw = true;
            // The call must not throw even though Start does, and the start info is still recorded
            // before the failure.
            new EditorLauncher(new FileWrap(), new EditorPathProvider(), process).LaunchEditor("a.trec");
            Assert.Equal("/r /e \"a.trec\"", process.Started.Arguments);
        }
    }
}
