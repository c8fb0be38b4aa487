// Stand-in for the editor's plug-in framework: output modules and what the host passes to and
// gets from them.
namespace ObsaDex.ExtensibilityFramework.Plugins.Output
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// A module that takes what the editor produced (e.g. a rendered frame) somewhere. The host
    /// calls PrepareAsync (options, sign-in), then writes the files and calls OutputFilesAsync.
    /// </summary>
    public abstract class ObsaDexOutput : IFeatureModule
    {
        private readonly IAppContextProvider _appContextProvider;

        protected ObsaDexOutput(ObsaDexPlugin plugin, IAppContextProvider appContextProvider, string moduleId)
        {
            _appContextProvider = appContextProvider;
        }

        public IPluginContext PluginContext => _appContextProvider.GetContext<IPluginContext>();

        public virtual bool CanCancel => true;

        public virtual bool CanReportProgress => true;

        public virtual bool CanShowOptions => false;

        public virtual bool CanOutputMultiple => false;

        public virtual bool HasMenu => false;

        public virtual OutputThreadingMode ThreadingMode => OutputThreadingMode.Synchronous;

        public abstract IEnumerable<FileFormat> SupportedFileFormats { get; }

        /// <summary>
        /// The host's entry for the prepare step; false means the user did not go on.
        /// </summary>
        public Task<bool> PrepareAsync(string suggestedFileName)
        {
            return PrepareOutputAsync(suggestedFileName);
        }

        /// <summary>
        /// The host's entry for the output step, with the files it wrote.
        /// </summary>
        public Task<IEnumerable<OutputResultInfo>> OutputFilesAsync(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken)
        {
            return OutputAsync(files, listener, cancelToken);
        }

        protected abstract Task<bool> PrepareOutputAsync(string suggestedFileName);

        protected abstract Task<IEnumerable<OutputResultInfo>> OutputAsync(IEnumerable<FileMetadata> files, IOutputListener listener, CancellationToken cancelToken);
    }

    public enum OutputThreadingMode
    {
        Synchronous,
        Asynchronous
    }

    public enum FileFormat
    {
        Png,
        Mp4
    }

    public enum OutputResult
    {
        Success,
        Cancel
    }

    public class OutputResultInfo
    {
        public OutputResult Result { get; set; }
    }

    /// <summary>
    /// A file the host wrote for the output step.
    /// </summary>
    public class FileMetadata
    {
        public string FilePath { get; set; }
    }

    /// <summary>
    /// Receives an output module's progress, from 0 to 1.
    /// </summary>
    public interface IOutputListener
    {
        void ReportProgress(double progress);
    }
}
