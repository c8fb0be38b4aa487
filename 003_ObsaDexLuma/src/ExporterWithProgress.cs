/*
 * Wraps an IExporter so an export can be awaited as a task that gives periodic progress reports.
 * StartAsync starts the exporter and a one-second polling timer, then returns a task that OnTick
 * or cancellation settles later. Each tick reads the exporter's error text and percentage and
 * reports a snapshot. A tick that finds an error or reaches 100 percent also settles the task.
 * Cancelling the token stops the timer, cancels the exporter and marks the task canceled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace ObsaDex.Luma
{
	public class ExporterWithProgress : IDisposable
	{
		public ExporterWithProgress(IExporter exporter)
		{
			_exporter = exporter;
			_progressTimer = new System.Timers.Timer(_timerPollingIntervalInMs);
			_progressTimer.Elapsed += OnTick;
		}

		/// <summary>
		/// A second call returns the same task, because the completion source is created once for
		/// each instance.
		/// </summary>
		public Task<ExportStatus> StartAsync(IProgress<ExportStatus> progress, CancellationToken cancellationToken)
		{
			_cancellationToken = cancellationToken;
			_progress = progress;
			_exporter.Start();
			_progressTimer.Start();
			_cancellationRegistration = _cancellationToken.Register(() =>
			{
				_progressTimer.Stop();
				_progressTimer.Elapsed -= OnTick;
				_exporter.Cancel();
				_tcs.TrySetCanceled();
			});

			return _tcs.Task;
		}

		private void OnTick(object sender, ElapsedEventArgs e)
		{
			var errorMessage = _exporter.CurrentErrorMessage();

			var exportProgress = _exporter.CurrentProgressPercentage();
			var exportStatus = new ExportStatus {Progress = exportProgress};

			// Error text is checked first, so a failing export that reports 100 percent still ends
			// as Error.
			if (!string.IsNullOrEmpty(errorMessage))
			{
				exportStatus.Status = ExportStatusEnum.Error;
				exportStatus.ErrorMessage = errorMessage;
				_progressTimer.Stop();
				_exporter.Cancel();
				_cancellationRegistration.Dispose();
				_tcs.SetException(new InvalidOperationException(errorMessage));
			}
			else if (exportProgress >= 100)
			{
				exportStatus.Status = ExportStatusEnum.Complete;
				_progressTimer.Stop();
				// Blocks the timer's thread-pool thread in WaitUntilFinished before the task is
				// completed.
				_exporter.WaitUntilFinished();
				_cancellationRegistration.Dispose();
				_tcs.SetResult(exportStatus);
			}
			else
			{
				exportStatus.Status = ExportStatusEnum.Processing;
			}
			// The final Error or Complete snapshot is still reported, after the task has been
			// settled.
			_progress.Report(exportStatus);
		}

		#region IDisposable Implementation
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					if (_progressTimer != null)
					{
						_progressTimer.Elapsed -= OnTick;
					}
					_progressTimer?.Dispose();
				}
				_disposed = true;
			}
		}

		~ExporterWithProgress()
		{
			Dispose(false);
		}
		#endregion

		private readonly TaskCompletionSource<ExportStatus> _tcs = new TaskCompletionSource<ExportStatus>();
		private readonly IExporter _exporter;
		private readonly System.Timers.Timer _progressTimer;
		private CancellationToken _cancellationToken;
		private CancellationTokenRegistration _cancellationRegistration;
		private IProgress<ExportStatus> _progress;
		private bool _disposed;
		private readonly int _timerPollingIntervalInMs = 1000;
	}
}
