/*
 * View model for a single visual (image or video) quick property. It keeps the media's pixel
 * dimensions and an optional thumbnail, and exposes remove and replace commands that forward this
 * item's Index to the quick-properties gate. After the resolver copies new data into an item (or
 * adds a new one), PerformUpdates asks the properties panel for a scaled thumbnail, but only when
 * none is held and the media is online. The panel's answer comes back through ThumbnailLoaded,
 * which the section view model fans out to every item. Only answers whose request tag and file
 * path match are kept, so the tag in RequestThumbnail and ThumbnailLoaded must stay identical.
 */
using InteropDependencies;
using InteropDependencies.Thumbnail;
using SharedManagedTypes.SupportedFileExtensions;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.Analytics;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.QuickProperties;
using WPFCommonFiles.ViewModel;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using InteropDependencies.QuickProperties;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCommonFiles.DataTypes;
using static Theming.ThemeTagToUserLabelProvider;

namespace WPFPropertiesPanel.QuickProperties
{
    [DebuggerDisplay("QuickPropertiesVisualViewModel Label: {Label}; Visual filepath: {FilePath}; Size: {_dimensions}")]
    public class QuickPropertiesVisualViewModel : BaseMediaQuickPropertyViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;

        private Size _dimensions;
        private ImageSource _thumbnail;

        /// <summary>
        /// Target thumbnail height used for scaling; the width is derived from the media's aspect
        /// ratio in GetThumbnailSize.
        /// </summary>
        public static double ThumbnailHeight => 75.3;

        private ICommand _removeVisualCommand;
        private ICommand _replaceVisualCommand;
        private ICommand _replaceVisualWithFileCommand;

        #region Public Members

        public QuickPropertiesVisualViewModel(IOpenFileDialogWrapper openFileDialogWrapper, IQuickProperties quickPropertiesGate, IPropertiesPanel propertiesPanel, int index, string label, string filePath, Size dimensions, bool online, IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker)
            : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new ArgumentNullException(nameof(openFileDialogWrapper));
            _dimensions = dimensions;
        }
        #endregion

        #region Protected Methods

        protected void RequestThumbnail()
        {
            // Non-online media states request nothing, so Thumbnail keeps whatever value it
            // already had.
            if (CurrentMediaState == QuickPropertyMediaViewStates.OnlineMedia)
            {
                var thumbSize = GetThumbnailSize(_dimensions);
                // The request tag must equal the one checked in ThumbnailLoaded, or the result is
                // ignored. The scaled sizes are truncated to whole numbers.
                _propertiesPanel.LoadThumbnailForFile(FilePath, "QuickProperties_VisualPropertyThumbnail", (int) thumbSize.Width, (int) thumbSize.Height);
            }
        }

        private static Size GetThumbnailSize(Size dimensions)
        {
            // Dividing by this scale keeps the aspect ratio and makes the height equal to
            // ThumbnailHeight. For example, 1920x1080 gives scale 1080 / 75.3 ≈ 14.34, then width
            // 133.87 truncated to 133 and height 75.3 truncated to 75.
            double scale = dimensions.Height / ThumbnailHeight;
            return new Size(
                (int)( dimensions.Width / scale ),
                (int)( dimensions.Height / scale )
            );
        }

        #endregion

        #region Public Members
        public ImageSource Thumbnail
        {
            get => _thumbnail;

            set
            {
                // Unlike the SetProperty setters elsewhere, this setter raises the change notice
                // on every assignment, even when the value is unchanged.
                _thumbnail = value;
                OnPropertyChanged(nameof(Thumbnail));
            }
        }

        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                // The path is captured before CopyBaseProperties runs, so a path change made by
                // that copy can be detected below.
                var oldFilePath = FilePath;

                CopyBaseProperties(vm);

                // The cast throws if vm is another type; the resolver calls CopyProperties only
                // when both types match.
                var realVm = (QuickPropertiesVisualViewModel)vm;

                _dimensions = realVm._dimensions;

                // The source's thumbnail is taken over only when the path changed; otherwise the
                // already loaded thumbnail is kept. Items fresh from the creator have no
                // thumbnail, so a path change clears Thumbnail and the following PerformUpdates
                // requests a new one.
                if (FilePath != oldFilePath)
                {
                    Thumbnail = realVm.Thumbnail;
                }
            });
        }

        public override void ThumbnailLoaded(ThumbnailLoadedEventArgs args)
        {
            // Thumbnails requested for other purposes also arrive here and are ignored.
            if (args.RequestSource != "QuickProperties_VisualPropertyThumbnail")
                return;

            // A result for a path this item no longer shows, such as one requested before a
            // replace, is dropped.
            if (args.FilePath == FilePath)
            {
                Thumbnail = args.Thumbnail;
            }
        }

        public override void PerformUpdates()
        {
            // Only a missing thumbnail triggers a request, so a repeated merge does not reload one
            // already held.
            if (Thumbnail == null)
            {
                RequestThumbnail();
            }
        }

        private void RemoveVisual()
        {
            // Index is the position the creator assigned when it built this item, and the gate
            // receives it as given.
            _quickPropertiesGate.RemoveQuickPropertiesMedia(Index);
        }

        /// <summary>
        /// Built lazily on first read and always executable.
        /// </summary>
        public ICommand RemoveVisualCommand => _removeVisualCommand ?? (_removeVisualCommand = new RelayCommand(RemoveVisual, () => true));

        private void ReplaceVisual()
        {
            // Image and Video are combined as flags so both categories are accepted as
            // replacements.
            ReplaceMediaWithChosenFile(_openFileDialogWrapper, _quickPropertiesGate, SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Image | SupportedFileExtensionFilterBuilder.DefaultSupportedFileCategories.Video);
        }

        public ICommand ReplaceVisualCommand => _replaceVisualCommand ?? (_replaceVisualCommand = new RelayCommand(ReplaceVisual, () => true));

        private void ReplaceVisualWithFile(string fileName)
        {
            _quickPropertiesGate.ReplaceQuickPropertiesMedia(Index, fileName);
        }

        /// <summary>
        /// Takes the file name as the command parameter and passes it directly to the gate together
        /// with this item's Index.
        /// </summary>
        public ICommand ReplaceVisualWithFileCommand => _replaceVisualWithFileCommand ?? (_replaceVisualWithFileCommand = new RelayCommand<string>(ReplaceVisualWithFile, x => true));
        #endregion
    }
}
