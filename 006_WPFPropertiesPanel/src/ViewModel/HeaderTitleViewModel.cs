/*
 * Builds the properties-panel header text from a selection's title, media type and stream tag,
 * with a localized suffix for multiple selections.
 */
using WPFCommonFiles;
using WPFCommonFiles.Converters;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using NeverTranslateNS;

namespace WPFPropertiesPanel.ViewModel
{
    public class HeaderTitleViewModel : ViewModelBase, IHeaderTitleViewModel
    {
        private string _headerTitle;

        public string HeaderTitle
        {
            get { return _headerTitle; }
            set
            {
                SetProperty(ref _headerTitle, value);
            }
        }

        public void UpdateHeaderTitle(BasicEventArgs args, bool multiSelect)
        {
            // If the converter yields blank text, the media type name is used instead, or the
            // localized callout string for MASK.
            var temp = (string)new FilePathConverter().Convert(new object[] { args.HeaderTitle, args.HeaderMediaType, args.HeaderStreamTag }, null, null, null);

            if (string.IsNullOrWhiteSpace(temp))
            {
                temp = args.HeaderMediaType != MediaTypes.MASK
                    ? args.HeaderMediaType.ToString()
                    : Resources.IDS_Callout;
            }

            HeaderTitle = temp;

            // The suffix is added after the fallback, so it applies to either title.
            if(multiSelect)
            {
                HeaderTitle = HeaderTitle + NeverTranslateClass.NeverTranslate(" ") + Resources.IDS_AndOthers;
            }
        }
    }
}
