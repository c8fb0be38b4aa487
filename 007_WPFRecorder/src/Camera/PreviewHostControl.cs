/*
 * Embeds a native window inside a WPF content control so that a camera preview can render into its
 * handle. On first load the control creates a Win32WndHost sized to its own size and records each
 * handle the host reports. It also subscribes to show and stop events through the Prism
 * aggregator. Visibility changes, handle changes and those events all reach the
 * CameraPreviewController together with the current handle. Dispose, which also runs when the
 * owning window closes, undoes the host and the subscriptions.
 */
using Prism.Events;
using System;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFRecorder.Events;
using WPFSharedFiles;

namespace WPFRecorder.Camera
{
    public class PreviewHostControl : ContentControl, IDisposable
    {
        public static readonly DependencyProperty CameraPreviewControllerProperty =
            DependencyProperty.Register(
                nameof(CameraPreviewController),
                typeof(CameraPreviewController),
                typeof(PreviewHostControl),
                new PropertyMetadata(null));

        /// <summary>
        /// This must be set before Loaded fires, because OnLoaded subscribes through it and Dispose
        /// unsubscribes through it.
        /// </summary>
        public static readonly DependencyProperty EventAggregatorProperty =
            DependencyProperty.Register(
                nameof(EventAggregator),
                typeof(IEventAggregator),
                typeof(PreviewHostControl));

        private Win32WndHost _controlHostObject;

        public PreviewHostControl()
        {
            Loaded += OnLoaded;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All cleanup depends on OnLoaded having run, because the host field is assigned there.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _controlHostObject.HostHandleChanged -= PreviewHandleChanged;
                _controlHostObject.Dispose();
                EventAggregator.GetEvent<StopCameraPreviewEvent>().Unsubscribe(StopPreview);
                EventAggregator.GetEvent<ShowCameraPreviewEvent>().Unsubscribe(ShowPreview);
            }
        }

        /// <summary>
        /// Updates are skipped before load, when no host or handle exists yet. After that, the
        /// current visibility and handle are passed so the controller can show or hide the preview.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsLoaded)
            {
                CameraPreviewController.UpdateCameraPreview(IsVisible, PreviewHWND);
            }
        }

        /// <summary>
        /// This stays IntPtr.Zero until the host raises HostHandleChanged.
        /// </summary>
        public IntPtr PreviewHWND { get; set; }

        public CameraPreviewController CameraPreviewController
        {
            get => (CameraPreviewController)GetValue(CameraPreviewControllerProperty);
            set => SetValue(CameraPreviewControllerProperty, value);
        }

        public IEventAggregator EventAggregator
        {
            get => (IEventAggregator)GetValue(EventAggregatorProperty);
            set => SetValue(EventAggregatorProperty, value);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Unhooking keeps setup to a single run even if the control is loaded again.
            Loaded -= OnLoaded;

            var window = this.FindVisualAncestor<Window>();
            // Without a parent window, no host is created and nothing is subscribed.
            if (window == null)
            {
                return;
            }

            // Clean things up if the parent window closes unexpectedly.
            window.Closing += (s, bo) => { Dispose(); };

            // Sizes are rounded up so the native window covers the whole control; for example,
            // 120.4 x 90.6 becomes 121 x 91.
            var width = (int)Math.Ceiling(ActualWidth);
            var height = (int)Math.Ceiling(ActualHeight);

            _controlHostObject = new Win32WndHost(width, height);
            _controlHostObject.HostHandleChanged += PreviewHandleChanged;

            Content = _controlHostObject;

            EventAggregator.GetEvent<StopCameraPreviewEvent>().Subscribe(StopPreview);
            EventAggregator.GetEvent<ShowCameraPreviewEvent>().Subscribe(ShowPreview);
        }

        private void StopPreview()
        {
            CameraPreviewController.StopCameraPreview(PreviewHWND);
        }

        private void ShowPreview()
        {
            CameraPreviewController.ShowCameraPreview(PreviewHWND);
        }

        private void PreviewHandleChanged(object sender, WindowsHandleEventArgs e)
        {
            PreviewHWND = e.Handle;
            // The visibility handler is reused so that a new handle reaches the controller at once
            // with the current visibility.
            OnIsVisibleChanged(null, new DependencyPropertyChangedEventArgs());
        }
    }
}
