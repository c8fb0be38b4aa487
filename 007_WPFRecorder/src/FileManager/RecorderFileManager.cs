/*
 * Decides where a recording is written and where it is kept. TempTrecFile creates a fresh folder
 * under the system temp path, tells the recorder gate to write there under a fixed file name, and
 * can delete that folder later. CreateTempTrecFile must run before DeleteTempFolder, since only it
 * sets the folder. TrecFileSaver moves a finished file into the product documents folder under a
 * date-based name made unique, and returns null if the move fails.
 */
using NeverTranslateNS;
using SystemInterface.IO;
using System;
using System.IO;
using WPFRecorderInteropTypes;
using WPFSharedFiles;

namespace WPFRecorder.FileManager
{
    public class TempTrecFile
    {
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IDirectory _directory;
        private readonly IRecorderGate _recorderGate;
        private string _tempFolder;
        public string CurrentTempTrecFile { get; private set; }

        public TempTrecFile(IUniqueNameCreator uniqueNameCreator, 
                            IDirectory directory,
                            IRecorderGate recorderGate)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _recorderGate = recorderGate ?? throw new ArgumentNullException(nameof(recorderGate));
        }

        public string CreateTempTrecFolder()
        {
            // GetTempPath ends with a separator, so plain concatenation places the trecRec entry
            // inside the temp folder.
            string baseName = Path.GetTempPath() + RecorderDefines.TempFolderName;
            string dirName = _uniqueNameCreator.GetUniqueDirectory(baseName, null);
            if (!_directory.Exists(dirName))
            {
                _directory.CreateDirectory(dirName);
            }
            // The gate receives the folder on every call, even when the directory already existed.
            _recorderGate.setOutputPath(dirName);
            return dirName;
        }

        public void CreateTempTrecFile()
        {
            _tempFolder = CreateTempTrecFolder();
            CurrentTempTrecFile = Path.Combine(_tempFolder, RecorderDefines.DefaultTrecName);
            _recorderGate.setTRECFileName(CurrentTempTrecFile);
        }

        /// <summary>
        /// Deletes recursively; any exception is discarded, so a failed delete leaves no error for
        /// the caller.
        /// </summary>
        public void DeleteTempFolder()
        {
            try
            {
                _directory.Delete(_tempFolder, true);
            }
            catch
            {
            }
        }
    }

    public class TrecFileSaver
    {
        private readonly IUniqueNameCreator _uniqueNameCreator;
        private readonly IFile _file;

        public TrecFileSaver(IUniqueNameCreator uniqueNameCreator, 
                             IFile file)
        {
            _uniqueNameCreator = uniqueNameCreator ?? throw new ArgumentNullException(nameof(uniqueNameCreator));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        /// <summary>
        /// The target name is built before the move; if the move throws for any reason, null is
        /// returned instead of that name.
        /// </summary>
        public string SaveToDisk(string sourceTrecFile)
        {
            var outputFileName = CreateFileName();
            try
            {
                _file.Move(sourceTrecFile, outputFileName);
            }
            catch
            {
                return null;
            }

            return outputFileName;
        }

        private string CreateFileName()
        {
            string outputDir = ProgramInfo.GetProductDocumentsPath();
            // The name follows the pattern "Rec MM-dd-yy.trec" from the local date, so recordings
            // on one day share a base name and rely on GetUniqueFileName to differ.
            string dateString = DateTime.Now.ToString(NeverTranslateClass.NeverTranslate("MM-dd-yy"));
            string recordString = NeverTranslateClass.NeverTranslate("Rec ") + dateString + RecorderDefines.RecordingExtension;
            string collectionName = Path.Combine(outputDir, recordString);
            return _uniqueNameCreator.GetUniqueFileName(collectionName);
        }
    }
}
