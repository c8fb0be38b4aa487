/*
 * Tests the device frame import, copy, migration and removal code against a real temporary folder
 * tree rooted at _gate.Root, which the constructor creates and Dispose deletes. The importer uses
 * file system wrappers and a DownloadMediator, and each ImportFinished event is kept in _results.
 * Tests then check success, error, message and whether the import came from the asset store. Zip
 * builds archives whose entries hold their own names, and DownloadedFiles lists the downloaded
 * frame folder by sorted file name. Migration and removal are checked through the calls that
 * Recorder and FileRecorder record.
 */
namespace WPFPropertiesPanel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using EditionConstantsCS;
    using SystemInterface.IO;
    using SystemInterface.IO.Compression;
    using WPFCommonFiles.Zip;
    using WPFPropertiesPanel.DeviceFrames;
    using Xunit;

    public class DeviceFrameTests : IDisposable
    {
        /// <summary>
        /// A GUID in the root keeps each test's tree apart; the migration test moves the root one
        /// level down.
        /// </summary>
        private readonly ProgramInfoGate _gate = new ProgramInfoGate { Root = Path.Combine(Path.GetTempPath(), "frames-" + Guid.NewGuid().ToString("N")) };
        private readonly DownloadMediator _mediator = new DownloadMediator();
        private readonly List<ImportFinishedEventArgs> _results = new List<ImportFinishedEventArgs>();
        private readonly DeviceFrameImporter _importer;

        public DeviceFrameTests()
        {
            Directory.CreateDirectory(_gate.Root);
            _importer = new DeviceFrameImporter(new ZipSlipChecker(), _gate, new DirectoryWrap(), new FileWrap(), new ZipFileWrap(), _mediator);
            _importer.ImportFinished += (s, e) => _results.Add(e);
        }

        private string Downloaded => _gate.GetDownloadedDeviceFrameFolder();

        public void Dispose() => Directory.Delete(_gate.Root, true);

        private string Zip(string name, params string[] entries)
        {
            var path = Path.Combine(_gate.Root, name);
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var entry in entries)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(entry).Open()))
                    {
                        writer.Write(entry);
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Sorted so comparisons do not depend on the order of the directory listing.
        /// </summary>
        private string[] DownloadedFiles() => Directory.GetFiles(Downloaded).Select(Path.GetFileName).OrderBy(f => f).ToArray();

        [Fact]
        public void ImportExtractsTheArchivesIntoTheDownloadedFolderOnce()
        {
            var phone = Zip("phone.zip", "phone.mp4");
            var tablet = Zip("tablet.zip", "tablet.mp4");

            // Both archives go in one call, so one result reports both paths, joined by a newline.
            _importer.ImportDeviceFrames(new[] { phone, tablet });

            Assert.Equal(new[] { "phone.mp4", "tablet.mp4" }, DownloadedFiles());
            var result = _results[0];
            Assert.True(result.Success);
            Assert.False(result.Error);
            Assert.True(result.ShowImportResultMessage);
            Assert.False(result.FromAssetStore);
            Assert.Contains(phone + Environment.NewLine + tablet, result.Message);

            // Importing phone again gives a result that is neither a success nor an error, and its
            // first message line differs.
            _importer.ImportDeviceFrames(new[] { phone });
            Assert.False(_results[1].Success || _results[1].Error);
            Assert.NotEqual(result.Message.Split('\n')[0], _results[1].Message.Split('\n')[0]);
        }

        [Fact]
        public void AnArchiveWritingOutsideTheFolderStopsTheWholeImport()
        {
            var good = Zip("good.zip", "good.mp4");
            var bad = Zip("bad.zip", "../escaped.mp4");

            // The entry "../escaped.mp4" points outside the downloaded folder. The whole import is
            // dropped, so even good.zip is not extracted and the downloaded folder is never
            // created.
            _importer.ImportDeviceFrames(new[] { good, bad });

            Assert.False(Directory.Exists(Downloaded));
            Assert.False(File.Exists(Path.Combine(_gate.Root, "escaped.mp4")));
            var result = Assert.Single(_results);
            Assert.True(result.Error);
            Assert.False(result.Success);
            Assert.Contains(bad, result.Message);
            // Only the offending archive is named in the message.
            Assert.DoesNotContain(good, result.Message);
        }

        [Fact]
        public void AnAssetStoreDownloadIsImportedAndItsOutcomeToldToTheStore()
        {
            var phone = Zip("phone.zip", "phone.mp4");
            var first = Guid.NewGuid();
            var second = Guid.NewGuid();

            // The same archive comes twice under two download ids. The first is reported to the
            // mediator as Success and the second as FinishedWithError, and only one file results.
            _mediator.Download(first, phone);
            _mediator.Download(second, phone);

            Assert.Equal(new[] { "phone.mp4" }, DownloadedFiles());
            Assert.True(_results[0].FromAssetStore && _results[0].ShowImportResultMessage && _results[0].Success);
            Assert.Equal(new[] { $"{first} Success {phone}", $"{second} FinishedWithError {phone}" }, _mediator.Calls);
        }

        [Fact]
        public void CopyingFramesSkipsThoseAlreadyBuiltInOrDownloaded()
        {
            Directory.CreateDirectory(_gate.GetDeviceFrameFolder());
            Directory.CreateDirectory(Downloaded);
            File.WriteAllText(Path.Combine(_gate.GetDeviceFrameFolder(), "builtin.mp4"), "old");
            File.WriteAllText(Path.Combine(Downloaded, "downloaded.mp4"), "old");
            var source = Directory.CreateDirectory(Path.Combine(_gate.Root, "source")).FullName;
            var files = new[] { "builtin.mp4", "downloaded.mp4", "new.mp4" }.Select(f => Path.Combine(source, f)).ToArray();
            foreach (var file in files)
            {
                File.WriteAllText(file, "new");
            }

            // builtin.mp4 exists in the built-in folder and downloaded.mp4 in the downloaded one,
            // so only new.mp4 is copied and the old downloaded copy keeps its text.
            _importer.CopyDeviceFrameFiles(files);

            Assert.Equal(new[] { "downloaded.mp4", "new.mp4" }, DownloadedFiles());
            Assert.Equal("old", File.ReadAllText(Path.Combine(Downloaded, "downloaded.mp4")));
            Assert.Equal("new", File.ReadAllText(Path.Combine(Downloaded, "new.mp4")));
            var result = Assert.Single(_results);
            Assert.True(result.Success);
            // A copy reports success without asking for the import message to be shown.
            Assert.False(result.ShowImportResultMessage);
            Assert.DoesNotContain("builtin.mp4", result.Message);
        }

        [Fact]
        public void MigrationLinksThePreviousVersionsFramesIntoThisVersionsFolder()
        {
            // The old folder is the previous major version's DeviceFrames beside the current root:
            // for a root of parent/N it is parent/N-1/DeviceFrames.
            var previous = (int.Parse(ProductVersion.CurrMajor) - 1).ToString();
            _gate.Root = Path.Combine(_gate.Root, ProductVersion.CurrMajor);
            var oldFolder = Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(_gate.Root), previous, "DeviceFrames")).FullName;
            File.WriteAllText(Path.Combine(oldFolder, "a.mp4"), "a");
            File.WriteAllText(Path.Combine(oldFolder, "b.mp4"), "b");
            var links = new Recorder();
            var asked = new List<string>();
            var migrate = false;
            var newFolder = Path.Combine(_gate.Root, "DeviceFrames");
            // The callback records each source and destination it is asked about and answers with
            // migrate; links fills two constructor parameters.
            var migrator = new DeviceFrameMigrator(new DirectoryWrap(), links, new DeviceFramePathProvider(_gate), links,
                (source, destination) => { asked.Add(source + " " + destination); return migrate; });

            // Declined: nothing is linked and the new folder is not created.
            migrator.Migrate();
            Assert.Empty(links.Calls);
            Assert.False(Directory.Exists(newFolder));

            migrate = true;
            migrator.Migrate();
            // asked holds two entries, one from the declined run and one from this run.
            Assert.Equal(new[] { oldFolder + " " + newFolder, oldFolder + " " + newFolder }, asked);
            Assert.True(Directory.Exists(newFolder));
            // Each old file gets a link of the same name in the new folder; sorting makes the
            // comparison ignore the order of the links.
            Assert.Equal(new[] { "a", "b" }.Select(n => $"link {Path.Combine(newFolder, n)}.mp4 -> {Path.Combine(oldFolder, n)}.mp4"), links.Calls.OrderBy(c => c));

            // A failing link is logged, not thrown.
            links.Calls.Clear();
            links.Fail = true;
            migrator.Migrate();
            // With Fail set, exactly two calls are recorded: an error line, then the exception
            // type. Migrate itself returns normally.
            Assert.Equal(2, links.Calls.Count);
            Assert.StartsWith("error ", links.Calls[0]);
            Assert.Equal("exception UnauthorizedAccessException", links.Calls[1]);
        }

        [Fact]
        public void RemovingDeletesOnlyTheSelectedFramesAfterConfirmation()
        {
            var file = new FileRecorder();
            var dialogs = new DialogDisplayer();
            // c is marked not removable, but the dialog's list still holds it at index 2.
            var frames = new[] { "a", "b", "c" }.Select(n => new DeviceFrameViewModel { Name = n, Source = "/frames/" + n + ".mp4", IsRemovable = n != "c" });
            var dialog = new RemoveDeviceFrameViewModel(file, dialogs, frames);
            var closed = new List<bool>();
            dialog.CloseRequested += (s, result) => closed.Add(result);

            // The primary button stays disabled until a frame is selected.
            Assert.False(dialog.PrimaryButtonCommand.CanExecute(null));
            dialog.RemovableDeviceFrames[0].IsSelected = true;
            dialog.RemovableDeviceFrames[2].IsSelected = true;
            Assert.True(dialog.PrimaryButtonCommand.CanExecute(null));
            Assert.Contains("c", dialog.RemovableDeviceFrames[2].DisplayName);
            // The shown name for c contains the name but adds more to it.
            Assert.NotEqual("c", dialog.RemovableDeviceFrames[2].DisplayName);

            // Without confirmation, nothing is deleted and the dialog stays open.
            dialog.PrimaryButtonCommand.Execute(null);
            Assert.Empty(file.Deleted);
            Assert.Empty(closed);

            dialogs.Confirm = true;
            dialog.PrimaryButtonCommand.Execute(null);
            // After confirmation, the selected frames' sources are deleted in list order and the
            // dialog closes with true.
            Assert.Equal(new[] { "/frames/a.mp4", "/frames/c.mp4" }, file.Deleted);
            Assert.Equal(new[] { true }, closed);
        }

        /// <summary>
        /// Exists always answers false, and Copy and Move do nothing; only Delete is recorded.
        /// </summary>
        private class FileRecorder : IFile
        {
            public List<string> Deleted = new List<string>();

            public bool Exists(string path) => false;

            public void Copy(string sourceFileName, string destFileName) { }

            public void Delete(string path) => Deleted.Add(path);

            public void Move(string sourceFileName, string destFileName) { }
        }

        private class DialogDisplayer : IDeviceFrameDialogDisplayer
        {
            public bool Confirm;

            /// <summary>
            /// The selection dialog always answers true; only the confirmation follows Confirm.
            /// </summary>
            public bool ShowRemoveDeviceFramesDialog(IEnumerable<DeviceFrameViewModel> deviceFrames) => true;

            public bool ShowRemoveDeviceFrameConfirmationDialog() => Confirm;
        }
    }
}
