/*
 * Turns a ClickSoundType, fixed when the object is built, into a localized display name and a
 * sound file name. Both properties run a switch on each read and cache nothing. Any type other
 * than MouseClick or LaptopClick gives an empty string for both the name and the file.
 */
using WPFElementsRes.Properties;

namespace WPFPropertiesPanel.ViewModel.CursorEffects
{
    public class ClickSound
    {
        private const string MouseClickSoundFileName = "mouse_click_single.wav";
        private const string LaptopClickSoundFileName = "laptop_click_single.wav";

        /// <summary>
        /// This is the only input to both lookups, and since it is readonly an instance always
        /// describes one sound.
        /// </summary>
        private readonly ClickSoundType _clickSoundType;

        public ClickSound(ClickSoundType clickSoundType)
        {
            _clickSoundType = clickSoundType;
        }

        public string DisplayName => ToDisplayName();
        public string FileName => ToFileName();

        private string ToDisplayName()
        {
            switch (_clickSoundType)
            {
                case ClickSoundType.MouseClick:
                    return Resources.IDS_Click_Mouse;
                case ClickSoundType.LaptopClick:
                    return Resources.IDS_Click_Laptop;
                default:
                    return string.Empty;
            }
        }

        private string ToFileName()
        {
            switch (_clickSoundType)
            {
                case ClickSoundType.MouseClick:
                    return MouseClickSoundFileName;
                case ClickSoundType.LaptopClick:
                    return LaptopClickSoundFileName;
                default:
                    return string.Empty;
            }
        }
    }
}
