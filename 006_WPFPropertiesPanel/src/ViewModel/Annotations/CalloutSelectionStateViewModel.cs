/*
 * Holds flags saying which kinds of callouts the current selection contains, so the properties
 * panel can bind to them. Each stored flag raises its own change notification through SetProperty,
 * and only when its value really changes. RemixCalloutWithTextSelected and RemixCalloutSelected
 * have no backing field and are computed from the four remix flags. For that reason, the setters
 * of those four flags also raise notifications for the computed properties that read them.
 */
using WPFCommonViewModel.ViewModel;

namespace WPFPropertiesPanel.ViewModel.Annotations
{
    public class CalloutSelectionStateViewModel : ViewModelBase, ICalloutSelectionStateViewModel
    {
        private bool _hasRemixTextCallout;
        private bool _hasRemixTextOnlyCallout;
        private bool _hasRemixLineCallout;
        private bool _hasRemixShapeCallout;
        private bool _hasKeystrokeCallout;
        private bool _hasSketchMotionCallout;
        private bool _hasHighlightCallout;
        private bool _hasBlurCallout;
        private bool _hasSpotlightOrPixelateCallout;
        private bool _textOnlyCalloutSelected;
        private bool _calloutSelected;
        
        public bool HasRemixTextCallout
        {
            get => _hasRemixTextCallout;
            set
            {
                // The computed remix properties cannot notify on their own, so bindings learn of
                // their new values only from these calls. The calls run only when SetProperty
                // reports a real change.
                if (SetProperty(ref _hasRemixTextCallout, value))
                {
                    OnPropertyChanged(nameof(RemixCalloutWithTextSelected));
                    OnPropertyChanged(nameof(RemixCalloutSelected));
                }
            }
        }

        public bool HasRemixTextOnlyCallout
        {
            get => _hasRemixTextOnlyCallout;
            set
            {
                if (SetProperty(ref _hasRemixTextOnlyCallout, value))
                {
                    OnPropertyChanged(nameof(RemixCalloutWithTextSelected));
                    OnPropertyChanged(nameof(RemixCalloutSelected));
                }
            }
        }

        public bool HasRemixLineCallout
        {
            get => _hasRemixLineCallout;
            set
            {
                // A line callout counts toward RemixCalloutSelected but not toward the text
                // variant, so only that one notification is raised.
                if (SetProperty(ref _hasRemixLineCallout, value))
                {
                    OnPropertyChanged(nameof(RemixCalloutSelected));
                }
            }
        }

        public bool HasRemixShapeCallout
        {
            get => _hasRemixShapeCallout;
            set
            {
                if (SetProperty(ref _hasRemixShapeCallout, value))
                {
                    OnPropertyChanged(nameof(RemixCalloutSelected));
                }
            }
        }

        public bool HasKeystrokeCallout
        {
            get => _hasKeystrokeCallout;
            set
            {
                // No computed property reads this flag, so it needs no extra notification. The
                // same holds for the other non-remix flags below.
                SetProperty(ref _hasKeystrokeCallout, value);
            }
        }

        public bool HasSketchMotionCallout
        {
            get => _hasSketchMotionCallout;
            set
            {
                SetProperty(ref _hasSketchMotionCallout, value);
            }
        }

        public bool HasHighlightCallout
        {
            get => _hasHighlightCallout;
            set
            {
                SetProperty(ref _hasHighlightCallout, value);
            }
        }

        public bool HasBlurCallout
        {
            get => _hasBlurCallout;
            set
            {
                SetProperty(ref _hasBlurCallout, value);
            }
        }

        public bool HasSpotlightOrPixelateCallout
        {
            get => _hasSpotlightOrPixelateCallout;
            set
            {
                SetProperty(ref _hasSpotlightOrPixelateCallout, value);
            }
        }

        /// <summary>
        /// Stored on its own and not tied to HasRemixTextOnlyCallout or to either computed remix
        /// property.
        /// </summary>
        public bool TextOnlyCalloutSelected
        {
            get => _textOnlyCalloutSelected;
            set
            {
                SetProperty(ref _textOnlyCalloutSelected, value);
            }
        }

        /// <summary>
        /// True when either text-bearing remix flag is set. For example, a selection with only a
        /// line callout gives false here, while RemixCalloutSelected gives true.
        /// </summary>
        public bool RemixCalloutWithTextSelected => HasRemixTextOnlyCallout || HasRemixTextCallout;

        /// <summary>
        /// True when any of the four remix flags is set. It is false only when all four are false.
        /// </summary>
        public bool RemixCalloutSelected => HasRemixLineCallout || HasRemixShapeCallout || HasRemixTextCallout || HasRemixTextOnlyCallout;

        /// <summary>
        /// Stored on its own, not derived from any of the Has flags above.
        /// </summary>
        public bool CalloutSelected
        {
            get => _calloutSelected;
            set
            {
                SetProperty(ref _calloutSelected, value);
            }
        }
    }
}
