/*
 * Contract for the quick properties section. The selection flag and title are write-only inputs.
 * It also has an observable collection of quick property view models for binding, a content-view
 * flag, and a callback for loaded thumbnails.
 */
using System.Collections.ObjectModel;
using InteropDependencies.Thumbnail;

namespace WPFPropertiesPanel.QuickProperties
{
	public interface IQuickPropertiesViewModel
	{
		bool MultipleSelected { set; }
		string SectionHeaderTitle { set; }
		ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels { get; }
		bool ShouldShowContentView { get; set; }

		void ThumbnailLoaded(ThumbnailLoadedEventArgs thumbnailLoadedArgs);
	}
}
