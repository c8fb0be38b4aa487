/*
 * Exposes six colors that the identity screens use, read from three sources: the running
 * application's resources, a shared light-theme color dictionary and the identity button styles
 * dictionary. Both dictionaries are static, so they are loaded once on first use of the type and
 * shared by every instance. Each property looks its value up again on every read.
 */
using System.Windows;
using System.Windows.Media;
using NeverTranslateNS;

namespace IdentityIntegration
{
    public class IdentityColorProvider : IIdentityColorProvider
    {
        /// <summary>
        /// These sources load during type initialization, so a missing component makes first use of
        /// the class throw TypeInitializationException.
        /// </summary>
        private static readonly ResourceDictionary _commonLightColorDictionary = new ResourceDictionary() { Source = new System.Uri(NeverTranslateClass.NeverTranslate("/WPFCommonControls;component/Resources/Themes/CommonLightColorDictionary.xaml"), System.UriKind.RelativeOrAbsolute) };
        private static readonly ResourceDictionary _buttonStylesDictionary = new ResourceDictionary() { Source = new System.Uri(NeverTranslateClass.NeverTranslate("/Identity-UI-Win;component/ResourceDictionaries/ButtonStyles.xaml"), System.UriKind.RelativeOrAbsolute) };

        /// <summary>
        /// A missing key gives null, and unboxing null to Color throws NullReferenceException;
        /// Application.Current must also be set.
        /// </summary>
        public Color CamtasiaColor => (Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaColor")];

        public Color CamtasiaDarkColor => (Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaDarkColor")];

        public Color CamtasiaBrightColor => (Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("CamtasiaBrightColor")];

        public Color TextColor => (Color)_commonLightColorDictionary[NeverTranslateClass.NeverTranslate("TextColor")];

        public Color TextBrightColor => (Color)Application.Current.Resources[NeverTranslateClass.NeverTranslate("TextBrightColor")];

        /// <summary>
        /// This value is taken from a brush's Color, not from a Color resource as the others are.
        /// </summary>
        public Color DropShadowColor => ((SolidColorBrush)_buttonStylesDictionary[NeverTranslateClass.NeverTranslate("Identity.SecondaryButton.Background")]).Color;
    }
}
