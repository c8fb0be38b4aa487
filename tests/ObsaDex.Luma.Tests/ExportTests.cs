/*
 * Runs three exports against a fresh ProjectInternal through ExporterWithProgress: an MP4 that
 * must finish and record its settings, an MP3 aimed at a missing folder that must fail, and an M4A
 * that must stop when cancelled. Each test gets its own temporary folder, which the constructor
 * creates and Dispose deletes along with the project. Every status report lands in one Reports
 * object, and the tests read its Last value.
 */
namespace ObsaDex.Luma.Tests
{
	using System;
	using System.IO;
	using System.Threading;
	using System.Threading.Tasks;
	using Xunit;

	public class ExportTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so each test gets a fresh GUID-named folder
		/// and no output file is shared between tests.
		/// </summary>
		private readonly string _folder = Path.Combine(Path.GetTempPath(), "LumaExportTests-" + Guid.NewGuid().ToString("N"));
		private readonly ProjectInternal _project = new ProjectInternal();
		private readonly Reports _reports = new Reports();

		public ExportTests()
		{
			Directory.CreateDirectory(_folder);
		}

		public void Dispose()
		{
			_project.Dispose();
			Directory.Delete(_folder, true);
		}

		[Fact]
		public async Task Mp4ExportReportsProgressToCompletionAndWritesItsSettings()
		{
			string path = Path.Combine(_folder, "out.mp4");
			using (var cancel = new CancellationTokenSource())
			using (var settings = new MP4ExporterSettings())
			{
				settings.SetOutputWidth(1280);
				settings.OutputFrameRate = 25;
				using (var exporter = new MP4Exporter(_project, path, settings))
				using (var run = new ExporterWithProgress(exporter))
				{
					ExportStatus result = await run.StartAsync(_reports, cancel.Token);

					Assert.Equal(ExportStatusEnum.Complete, result.Status);
					Assert.Equal(100, result.Progress);
					Assert.Equal(ExportStatusEnum.Complete, _reports.Last.Status);
				}
				cancel.Cancel(); // after the export ended and the exporter was disposed: returns quietly
			}
			// The written file is read as lines, and the export must have left its kind and both
			// settings in it as key=value lines.
			string[] record = File.ReadAllLines(path);
			Assert.Contains("kind=MP4", record);
			Assert.Contains("OutputWidth=1280", record);
			Assert.Contains("OutputFrameRate=25", record);
		}

		[Fact]
		public async Task ExportIntoAMissingFolderEndsInAnError()
		{
			string path = Path.Combine(_folder, "missing", "out" + MP3Exporter.Extension());
			var cancel = new CancellationTokenSource();
			using (var settings = new MP3ExporterSettings())
			using (var exporter = new MP3Exporter(_project, path, settings))
			using (var run = new ExporterWithProgress(exporter))
			{
				var error = await Assert.ThrowsAsync<InvalidOperationException>(() => run.StartAsync(_reports, cancel.Token));

				Assert.Equal(exporter.CurrentErrorMessage(), error.Message);
				Assert.False(string.IsNullOrEmpty(error.Message));
				// The error report may arrive after the exception is seen, so this waits up to one
				// second for one; if none comes, the next line fails on the missing report.
				SpinWait.SpinUntil(() => _reports.Last != null, 1000);
				Assert.Equal(ExportStatusEnum.Error, _reports.Last.Status);
			}
			cancel.Cancel(); // after the failed export: returns quietly
			Assert.False(File.Exists(path));
		}

		[Fact]
		public async Task CancelStopsTheExportWithoutAnOutputFile()
		{
			string path = Path.Combine(_folder, "out" + M4AExporter.Extension());
			using (var settings = new M4AExporterSettings())
			using (var exporter = new M4AExporter(_project, path, settings))
			using (var run = new ExporterWithProgress(exporter))
			using (var cancel = new CancellationTokenSource())
			{
				// The task is kept and the token cancelled before awaiting, which leaves the
				// export short of 100 percent and without an output file.
				Task<ExportStatus> export = run.StartAsync(_reports, cancel.Token);
				cancel.Cancel();

				// ThrowsAnyAsync also accepts subclasses of OperationCanceledException, such as
				// TaskCanceledException.
				await Assert.ThrowsAnyAsync<OperationCanceledException>(() => export);
				Assert.True(exporter.CurrentProgressPercentage() < 100);
			}
			Assert.False(File.Exists(path));
		}

		private sealed class Reports : IProgress<ExportStatus>
		{
			/// <summary>
			/// Reports may arrive from the export's thread while the test reads Last, so both sides
			/// take this lock; only the latest report is kept.
			/// </summary>
			private readonly object _lock = new object();

			private ExportStatus _last;

			public ExportStatus Last
			{
				get { lock (_lock) return _last; }
			}

			public void Report(ExportStatus value)
			{
				lock (_lock) _last = value;
			}
		}
	}
}
