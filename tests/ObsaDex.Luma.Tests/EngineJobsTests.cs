/*
 * Exercises the engine's preview clock, media file probing and effect parameters through their
 * managed wrappers, each disposed by a using block.
 */
namespace ObsaDex.Luma.Tests
{
	using System.IO;
	using System.Threading;
	using Xunit;

	public class EngineJobsTests
	{
		[Fact]
		public void PreviewClockPlaysPausesSeeksAndStopsAtTheEndOfARange()
		{
			using (var project = new ProjectInternal())
			using (var preview = new SimplePreview(project))
			{
				// Plays 500 ms from 1000. After 800 ms, playback has stopped by itself and the
				// clock rests at the range end, 1500.
				preview.PlayRange(1000, 500);
				Assert.True(preview.IsPlaying());
				Thread.Sleep(800);
				Assert.False(preview.IsPlaying());
				Assert.Equal(1500, preview.CurrentTime());

				preview.SeekTo(5000);
				preview.Play();
				Thread.Sleep(100);
				preview.Pause();
				long paused = preview.CurrentTime();
				// Starting from 5000 and playing about 100 ms, the paused time lies between 5050
				// and 6000. Fifty ms later it has not moved.
				Assert.InRange(paused, 5050, 6000);
				Thread.Sleep(50);
				Assert.Equal(paused, preview.CurrentTime());
			}
		}

		[Fact]
		public void MediaFileFactsComeFromTheFileAndAMissingFileFails()
		{
			string path = Path.GetTempFileName();
			try
			{
				// One and a half seconds of 8 kHz mono 16-bit PCM.
				using (var writer = new BinaryWriter(File.Create(path)))
				{
					// A 44-byte header: the RIFF size is 36 plus the data size, then PCM format 1
					// and one channel. At 8000 Hz and 2 bytes per sample the byte rate is 16000,
					// so 24000 data bytes last 1.5 seconds.
					writer.Write("RIFF".ToCharArray()); writer.Write(36 + 24000); writer.Write("WAVE".ToCharArray());
					writer.Write("fmt ".ToCharArray()); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
					writer.Write(8000); writer.Write(16000); writer.Write((short)2); writer.Write((short)16);
					writer.Write("data".ToCharArray()); writer.Write(24000); writer.Write(new byte[24000]);
				}
				using (var facts = new MediaFileStatsInternal(path))
				{
					Assert.Equal(1.5, facts.Duration());
					Assert.Equal(8000, facts.AudioSampleRate());
					// The file holds audio only, so its width is 0.
					Assert.Equal(0, facts.Width());
				}
			}
			finally
			{
				File.Delete(path);
			}
			// The file is deleted by now, so opening the same path must throw
			// FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => new MediaFileStatsInternal(path));
		}

		[Fact]
		public void EffectParametersKeepTheirValuesAndKeyframes()
		{
			using (var effect = new Effect())
			{
				using (var opacity = effect.ParameterWithName("Opacity"))
				{
					// With no keyframes, a set value holds at any time, so 0.25 is read back at
					// 7000.
					opacity.SetValueAtTime(0, 0.25);
					Assert.Equal(0.25, opacity.ValueAtTime(7000));
					opacity.AddKeyFrameAtTimeWithValue(1000, 1.0);
					// The keyframes 0.0 at 0 and 1.0 at 1000 give 0.5 halfway, at 500, and 1.0
					// after the last keyframe.
					opacity.AddKeyFrameAtTimeWithValue(0, 0.0);
				}
				using (var text = effect.StringParameterWithName("Title"))
				{
					text.SetValueAtTime(0, "Hello");
				}

				// The parameters are fetched again by name, so their values and keyframes must
				// outlive the disposed wrappers.
				using (var opacity = effect.ParameterWithName("Opacity"))
				using (var text = effect.StringParameterWithName("Title"))
				{
					Assert.Equal(0.5, opacity.ValueAtTime(500));
					Assert.Equal(1.0, opacity.ValueAtTime(2000));
					Assert.Equal("Hello", text.ValueAtTime(9000));
				}
				// Opacity was asked for first and Title second, and Title sits at index 1.
				Assert.Equal(2, effect.NumParameterNames());
				Assert.Equal("Title", effect.ParameterNameAtIndex(1));
			}
		}
	}
}
