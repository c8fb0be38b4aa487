/*
 * Holds one progress snapshot: state, completion percentage and error text.
 */
namespace ObsaDex.Luma
{
	public class ExportStatus
	{
		public ExportStatusEnum Status { get; set; }
		public int Progress { get; set; }
		public string ErrorMessage { get; set; }
	}
}
