/*
 * Implements the output module. Before output it runs VideoReviewPreparer with a cookieless
 * browser dialog and keeps the share JSON it returns. During output it uploads the first file and
 * then creates a review for that upload. Preparation runs on a worker thread but hands Prepare to
 * the application dispatcher when one exists. Only PNG and MP4 formats are declared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.ExtensibilityFramework.Plugins.Output;

namespace VideoReview
{
    internal class VideoReviewOutput : ObsaDexOutput
    {
        private readonly ISignInContext<OAuthAuthenticationInfo> _signInContext;
        private readonly IUploaderFactory _uploaderFactory;
        private string _videoReviewShareData = string.Empty;

        public VideoReviewOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, IUploaderFactory uploaderFactory, string moduleId)
          : base(plugin, appContextProvider, moduleId)
        {
            // Construction fails without a sign-in context, because output reads authentication
            // from it.
            _signInContext = appContextProvider.GetContext<ISignInContext<OAuthAuthenticationInfo>>();
            if (_signInContext == null)
            {
                throw new NullReferenceException(nameof(ISignInContext<OAuthAuthenticationInfo>));
            }
            _uploaderFactory = uploaderFactory ?? throw new ArgumentNullException(nameof(uploaderFactory));
        }

        public override bool CanCancel => false;

        public override bool CanReportProgress => false;

        public override bool CanShowOptions => false;

        public override bool CanOutputMultiple => false;

        public override bool HasMenu => false;

        public override OutputThreadingMode ThreadingMode => OutputThreadingMode.Asynchronous;

        public override IEnumerable<FileFormat> SupportedFileFormats => new[]
        {
            FileFormat.Png,
            FileFormat.Mp4,
        };

        /// <summary>
        /// Runs preparation off the caller's thread. The result is true only when the preparer
        /// reports Successful.
        /// </summary>
        protected async override Task<bool> PrepareOutputAsync(string suggestedFileName)
        {
            return await Task.Run(() => PrepareOutput());
        }

        private bool PrepareOutput()
        {
            var webDisplayer = new CookielessWebBrowserDialogWrapper(new WebBrowserDialogWrapper(PluginContext));
            var videoReviewPreparer = new VideoReviewPreparer(webDisplayer, _signInContext, PluginContext);

            // The Prepare method is involved in updating the ui and must be run on the dispatcher thread
            if (ValidDispatcher())
            {
                // Invoke blocks this worker until Prepare returns, so Prepared below reads the
                // finished state.
                Application.Current.Dispatcher.Invoke(() => videoReviewPreparer.Prepare());
            }
            else
            {
                videoReviewPreparer.Prepare();
            }

            return Prepared(videoReviewPreparer);
        }

        internal bool Prepared(VideoReviewPreparer videoReviewPreparer)
        {
            // A null share result is stored as an empty string, which JObjectWrapper.Add later
            // turns into an empty request body.
            _videoReviewShareData = videoReviewPreparer.VideoReviewShareData ?? string.Empty;

            return videoReviewPreparer.VideoReviewPreparationStatus == VideoReviewPreparationStatus.Successful;
        }

        protected async override Task<IEnumerable<OutputResultInfo>> OutputAsync(
                              IEnumerable<FileMetadata> files,
                              IOutputListener listener,
                              CancellationToken cancelToken)
        {
            // Having no files counts as a cancelled output rather than an error.
            if (!files.Any())
            {
                return new List<OutputResultInfo>() { new OutputResultInfo() { Result = OutputResult.Cancel } };
            }

            using (var uploader = _uploaderFactory.CreateUploader())
            {
                // Only files.First() is uploaded, matching CanOutputMultiple being false.
                var obsaDexFile = await uploader.UploadFileAsync(files.First(),
                                                       _signInContext.GetAuthenticationInfo(),
                                                       ObsaDex.WPF.Server.FromString(PluginContext.GetServerEnvironment()),
                                                       cancelToken,
                                                       listener);

                var creator = new VideoReviewCreator();
                // Create reports no status back, so the result below is Success even when the post
                // or the browser launch did nothing.
                creator.Create(new JObjectWrapper(), new HttpClientWrapper(), new ProcessWrapper(), PluginContext.GetServerEnvironment(),
                    _signInContext.GetAuthenticationInfo().AccessToken, _videoReviewShareData, obsaDexFile.Id);
            }

            return new List<OutputResultInfo>() { new OutputResultInfo() { Result = OutputResult.Success } };
        }

        private bool ValidDispatcher()
        {
            return Application.Current != null && Application.Current.Dispatcher != null;
        }
    }
}
