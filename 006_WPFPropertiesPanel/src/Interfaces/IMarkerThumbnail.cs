/*
 * Gets and stores thumbnail images keyed by marker ObjectId.
 */
using InteropDependencies;
using System.Windows.Media;

namespace WPFPropertiesPanel.Interfaces
{
	public interface IMarkerThumbnail
	{
		ImageSource GetThumbnail(ObjectId markerId);
		void SetThumbnail(ImageSource bitmap, ObjectId markerId);
	}
}
