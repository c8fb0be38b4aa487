namespace ObsaDex.Luma
{
	/// <summary>
	/// State of an export as ExporterWithProgress reports it.
	/// </summary>
	public enum ExportStatusEnum
	{
		Processing,
		Complete,
		Error
	}
}
