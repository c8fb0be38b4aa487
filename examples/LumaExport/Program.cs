/*
 * Exports one project three times: to MP4 with the settings set here, then to MP3 and to M4A,
 * writing files named export into the folder given or the current one. Each export runs through
 * ExporterWithProgress and prints its status lines. A failure skips the remaining exports and
 * gives exit code 1.
 */
namespace LumaExport
{
	using System;
	using System.IO;
	using System.Threading;
	using ObsaDex.Luma;

	/// <summary>
	/// Makes a project and exports it to MP4 with chosen settings, then to MP3 and M4A, each run
	/// through ExporterWithProgress. Usage: LumaExport.exe [output folder]
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
			using (var project = new ProjectInternal())
			using (var mp4Settings = new MP4ExporterSettings())
			using (var mp3Settings = new MP3ExporterSettings())
			using (var m4aSettings = new M4AExporterSettings())
			{
				mp4Settings.SetOutputWidth(1280);
				mp4Settings.SetOutputHeight(720);
				mp4Settings.SetOutputFrameRate(30);
				mp4Settings.SetVideoBitrate(LumaSWIGWrapper.DEF_MP4_VIDEO_BITRATE / 2);

				string mp4 = Path.Combine(folder, "export.mp4");
				string mp3 = Path.Combine(folder, "export" + MP3Exporter.Extension());
				string m4a = Path.Combine(folder, "export" + M4AExporter.Extension());
				bool ok = Export(mp4, new MP4Exporter(project, mp4, mp4Settings))
					&& Export(mp3, new MP3Exporter(project, mp3, mp3Settings))
					&& Export(m4a, new M4AExporter(project, m4a, m4aSettings));
				return ok ? 0 : 1;
			}
		}

		private static bool Export(string path, IExporter exporter)
		{
			Console.WriteLine("Exporting " + path);
			// The exporter is disposed once its run ends, whether it succeeded or failed.
			using (exporter)
			using (var run = new ExporterWithProgress(exporter))
			{
				try
				{
					// Wait wraps a failure in AggregateException, and only the first inner
					// exception's message is printed.
					run.StartAsync(new ConsoleProgress(), CancellationToken.None).Wait();
					return true;
				}
				catch (AggregateException e)
				{
					Console.WriteLine("Export failed: " + e.InnerException.Message);
					return false;
				}
			}
		}

		private sealed class ConsoleProgress : IProgress<ExportStatus>
		{
			public void Report(ExportStatus status)
			{
				Console.WriteLine("{0} {1}% {2}", status.Status, status.Progress, status.ErrorMessage);
			}
		}
	}
}
