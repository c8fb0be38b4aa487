/*
 * Brings device frames into the downloaded device frame folder and reports each outcome through
 * the ImportFinished event. Zip archives are screened by the zip-slip checker and then extracted,
 * whether they are chosen directly through ImportDeviceFrames or reported by the asset store
 * download mediator. CopyDeviceFrameFiles copies plain files instead. All three entry points go
 * through RunImport, which creates the target folder, runs the supplied per-file action and turns
 * the result or exception into an ImportFinishedEventArgs. The caller then sets the remaining
 * flags and raises the event.
 */
using NeverTranslateNS;
using SystemInterface.IO;
using SystemInterface.IO.Compression;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Downloads;
using WPFCommonFiles.DownloadAssets;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Zip;
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.DeviceFrames
{
    /// <summary>
    /// Describes the outcome of one import batch. Success and Error are not opposites: an
    /// IOException during import leaves both false, so listeners can tell an already-imported batch
    /// from a real failure.
    /// </summary>
    public class ImportFinishedEventArgs : EventArgs
    {
        public bool FromAssetStore { get; set; }
        public bool Success { get; set; }
        public bool Error { get; set; }
        public bool ShowImportResultMessage { get; set; }
        public string Message { get; set; }
    }
    
    public class DeviceFrameImporter : IDeviceFrameImporter
    {
        public event EventHandler<ImportFinishedEventArgs> ImportFinished;

        public DeviceFrameImporter(IZipSlipChecker zipSlipChecker, IProgramInfoGate programInfoGate, IDirectory directory,
            IFile file, IZipFile zipFile, IAssetStoreDownloadMediator assetStoreDownloadMediator)
        {
            _zipSlipChecker = zipSlipChecker ?? throw new ArgumentNullException(nameof(zipSlipChecker));
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _zipFile = zipFile ?? throw new ArgumentNullException(nameof(zipFile));
            _assetStoreDownloadMediator =
                assetStoreDownloadMediator ?? throw new ArgumentNullException(nameof(assetStoreDownloadMediator));

            // Subscribing here sends every frame the mediator reports as downloaded through the
            // same zip-slip check and extraction as a manual import.
            _assetStoreDownloadMediator.DeviceFrameDownloaded += _assetStoreDownloadMediator_DeviceFrameDownloaded;
        }

        private void _assetStoreDownloadMediator_DeviceFrameDownloaded(object sender,
            AssetStoreDownloadBaseEventArgs assetStoreDownloadBaseEventArgs)
        {
            var eventArgs = BuildEventArgsFromImport(new List<string>()
            {
                assetStoreDownloadBaseEventArgs.DownloadFileName
            });
            eventArgs.FromAssetStore = true;
            eventArgs.ShowImportResultMessage = true;
            // Listeners are notified before the mediator is told the status, so their handling
            // runs ahead of the call to ImportFinished on the mediator.
            ImportFinished?.Invoke(this, eventArgs);
                
            // Only Success maps to DownloadStatus.Success; the already-imported case, where
            // Success and Error are both false, is reported back as FinishedWithError.
            var statusMessage = eventArgs.Success ? DownloadStatus.Success : DownloadStatus.FinishedWithError;
            _assetStoreDownloadMediator.ImportFinished(assetStoreDownloadBaseEventArgs.Guid, statusMessage,
                assetStoreDownloadBaseEventArgs.DownloadFileName);
        }

        public void ImportDeviceFrames(IEnumerable<string> deviceFrames)
        {
            var eventArgs = BuildEventArgsFromImport(deviceFrames);
            eventArgs.FromAssetStore = false;
            eventArgs.ShowImportResultMessage = true;
            ImportFinished?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Copies plain files, not archives, into the downloaded folder, with no zip-slip check and
        /// with ShowImportResultMessage set to false.
        /// </summary>
        public void CopyDeviceFrameFiles(IEnumerable<string> deviceFrameFiles)
        {
            Action<IEnumerable<string>, string> importAction= (files, destination) => 
            {
                foreach (var file in files)
                {
                    var pathInDefaultDeviceFrameFolder = Path.Combine(destination, Path.GetFileName(file));
                    if (!_file.Exists(pathInDefaultDeviceFrameFolder))
                    {
                        _file.Copy(file, Path.Combine(destination, Path.GetFileName(file)));
                    }
                }
            };
            
            var existingDeviceFrameLocation = _programInfoGate.GetDeviceFrameFolder();
            // Lazily drops any file whose name already exists in the default device frame folder,
            // while importAction separately skips names already present in the destination.
            // Because the query is lazy, RunImport evaluates it once when building the name list
            // and again when the action runs.
            var necessaryDeviceFrames =
                deviceFrameFiles.Where(dff => !_file.Exists(Path.Combine(existingDeviceFrameLocation, Path.GetFileName(dff))));
            var eventArgs = RunImport(importAction, necessaryDeviceFrames);
                
            eventArgs.FromAssetStore = false;  
            eventArgs.ShowImportResultMessage = false;
            ImportFinished?.Invoke(this, eventArgs);
        }

        private ImportFinishedEventArgs BuildEventArgsFromImport(IEnumerable<string> deviceFrames)
        {
            // If any archive is flagged, nothing in the batch is extracted and the message lists
            // only the flagged archives. nameof passes the literal text "Product" into the
            // resource format.
            var filesContainingZipSlip = _zipSlipChecker.ZipFilesContainingZipSlip(deviceFrames);
            if (filesContainingZipSlip.Any())
            {
                var importMessage = string.Format(
                    Resources.IDS_DeviceFrame_ZipSlip_Detected,
                    nameof(Products.Product),
                    BuildDeviceFramesString(filesContainingZipSlip));

                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = true,
                    Message = importMessage
                };
            }

            // Every archive is extracted straight into the same destination folder, so their
            // entries share one directory. An IOException from any archive is reported by
            // RunImport as already imported.
            Action<IEnumerable<string>, string> importAction = (files, destination) =>
            {
                foreach (var file in files)
                {
                    _zipFile.ExtractToDirectory(file, destination);
                }
            };

            return RunImport(importAction, deviceFrames);
        }

        /// <summary>
        /// Shared by every import path: the caller supplies the per-file action and afterwards sets
        /// FromAssetStore and ShowImportResultMessage. The name list is built before the action
        /// runs, so the message names every requested item even when the import fails partway.
        /// Items handled before an exception stay in the folder.
        /// </summary>
        private ImportFinishedEventArgs RunImport(Action<IEnumerable<string>, string> importAction, IEnumerable<string> deviceFrames)
        {
            string message;
            var deviceNames = BuildDeviceFramesString(deviceFrames);
            try
            {
                var deviceFrameFolder = _programInfoGate.GetDownloadedDeviceFrameFolder();
                // The downloaded folder may not exist yet on a first import, and both actions
                // write into it directly.
                if (!_directory.Exists(deviceFrameFolder))
                {
                    _directory.CreateDirectory(deviceFrameFolder);
                }

                importAction(deviceFrames, deviceFrameFolder);
            }
            catch (IOException _)
            {
                // Any IOException, including its subclasses, is treated as a non-error "already
                // imported" outcome, with Success and Error both false.
                message = string.Format(Resources.IDS_Device_Frame_Already_Imported, deviceNames);

                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = false,
                    Message = message
                };
            }
            catch
            {
                // Every other exception becomes an error result instead of escaping to the caller,
                // so ImportFinished is still raised.
                message = string.Format(Resources.IDS_Device_Frames_Unable_To_Import, deviceNames);

                return new ImportFinishedEventArgs()
                {
                    Success = false,
                    Error = true,
                    Message = message
                };
            }

            message = string.Format(Resources.IDS_Device_Frames_Successfully_Imported, deviceNames);
            return new ImportFinishedEventArgs()
            {
                Success = true,
                Error = false,
                Message = message
            };
        }

        /// <summary>
        /// Starts with a newline so the list sits on its own lines below the message text. For
        /// ["a.zip", "b.zip"] it returns newline, a.zip, newline, b.zip, newline; an empty input
        /// gives a single newline.
        /// </summary>
        private string BuildDeviceFramesString(IEnumerable<string> deviceFrames)
        {
            var deviceNames = Environment.NewLine;
            foreach (var deviceFrame in deviceFrames)
            {
                deviceNames += deviceFrame + Environment.NewLine;
            }

            return deviceNames;
        }

        private readonly IZipSlipChecker _zipSlipChecker;
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IZipFile _zipFile;
        private readonly IAssetStoreDownloadMediator _assetStoreDownloadMediator;
    }
}
