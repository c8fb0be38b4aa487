/*
 * Gives the plugin its name and description and creates its single output module. Creating modules
 * also sets the text of the Yes/No prompt that WebRequestRetryer shows after repeated request
 * failures.
 */
using System.Collections.Generic;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;
using OutputWebUtils;

namespace VideoReview
{
    [PluginMetadata("{63894BA1-4A49-4A92-A19F-9C28E6A3C6A4}", "4.6")]
    public sealed class VideoReviewPlugin : ObsaDexPlugin
    {
        private const string _name = "Northwind Video Review";
        private const string _description = "Upload an image or video to Northwind Video Review";
        private const string _retryTitle = "Upload failed";
        /// <summary>
        /// Shown as the question in the Yes/No box. Yes restarts the failing request's tries, and
        /// No gives up with a null response.
        /// </summary>
        private const string _retryBody = "The upload to " + _name + " keeps failing. Check your internet connection. Do you want to try again?";

        protected override IEnumerable<IFeatureModule> CreateModules(string moduleId)
        {
            // The box that asks whether to try the failing requests again shows this text.
            WebRequestRetryer.SetErrorText(_retryTitle, _retryBody);
            return new List<VideoReviewOutput> { new VideoReviewOutput(this, ContextProvider, new UploaderFactory(), moduleId) };
        }

        public override string Name
        {
            get { return _name; }
        }

        public override string Description
        {
            get { return _description; }
        }
    }
}
