/*
 * Chooses the thread's UI culture from the language code left in the local-machine registry.
 * GetInstalledLanguage reads a three-letter code. GetCulture maps it through .NET's
 * ThreeLetterWindowsLanguageName onto one of seven supported culture names, or en-US. SetUICulture
 * applies the result to the current thread. InitializeUICulture runs that chain against
 * HKEY_LOCAL_MACHINE and then sets the default WPF Language for every FrameworkElement, so it must
 * run once before any elements are built.
 */
namespace EditionConstantsCS
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Markup;
    using Microsoft.Win32;

    public static class CultureLoader
    {
        public const string en_US = "en-US";
        public const string de_DE = "de-DE";
        public const string ja_JP = "ja-JP";
        public const string fr_FR = "fr-FR";
        public const string zh_CN = "zh-CN";
        public const string es_ES = "es-ES";
        public const string pt_BR = "pt-BR";

        /// <summary>
        /// These are the cultures the application can switch to; any other culture matched from the
        /// registry code falls back to en-US.
        /// </summary>
        private static readonly List<string> _supportedCultureList = new List<string>
                                                                        {
                                                                            en_US, de_DE, ja_JP, fr_FR, zh_CN, es_ES, pt_BR
                                                                        };

        public static void InitializeUICulture()
        {
            // The wrapper lets GetInstalledLanguage run against any IRegistryKey. The metadata
            // override that follows can be made only once for FrameworkElement, since WPF throws
            // on a second override for the same type. It takes its tag from CurrentCulture.
            SetUICulture(GetInstalledLanguage(new RegistryKeyWrapper(Registry.LocalMachine)));

            // Need to keep this override if we do not use a string as the XAML source
            // If we set a string as the XAML source, the XAML loader uses the UICulture instead of our overridden language property (PM-7768)
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
        }

        public static void SetUICulture(string installLanguage)
        {
            // Only the current thread's UI culture changes; CurrentCulture and other threads keep
            // their values.
            Thread.CurrentThread.CurrentUICulture = GetCulture(installLanguage);
        }

        public static CultureInfo GetCulture(string installLanguage)
        {
            string culture = en_US;

            // Matching ignores case and the first specific culture wins. For example, "ita"
            // matches it-IT, which is not in the supported list, so the result stays en-US; an
            // unknown code matches nothing and likewise yields en-US.
            var targetCI = CultureInfo.GetCultures(CultureTypes.SpecificCultures).FirstOrDefault
                (c => string.Compare(c.ThreeLetterWindowsLanguageName, installLanguage, StringComparison.OrdinalIgnoreCase) == 0);

            if (targetCI != null)
            {
                if (_supportedCultureList.Contains(targetCI.Name))
                {
                    culture = targetCI.Name;
                }
            }

            return CultureInfo.CreateSpecificCulture(culture);
        }

        /// <summary>
        /// Reads InstallLang under SOFTWARE\ObsaDex\Camtasia Studio\20.0. A denied key, a missing
        /// key, a missing value or a blank value all yield "enu".
        /// </summary>
        public static string GetInstalledLanguage(IRegistryKey rootRegistryKey)
        {
            IRegistryKey installRegKey;
            try
            {
                var registryKeyPath = string.Format(
                    @"SOFTWARE\ObsaDex\{0}\{1}.0",
                    ProductVersion.LegacyProductName,
                    ProductVersion.CurrMajor);

                // The key is opened read-only. The path joins LegacyProductName with CurrMajor
                // plus ".0", so major "20" ends the path in "\20.0".
                installRegKey = rootRegistryKey.OpenSubKey(registryKeyPath, false);
            }
            catch (System.Security.SecurityException)
            {
                return "enu";
            }

            if (installRegKey == null)
            {
                return "enu";
            }

            // Convert.ToString turns a non-string value, such as a DWORD, into text; the key is
            // closed right after this single read.
            var installLanguage = Convert.ToString(installRegKey.GetValue("InstallLang", "enu"));
            installRegKey.Close();

            if (string.IsNullOrWhiteSpace(installLanguage))
            {
                installLanguage = "enu";
            }

            return installLanguage;
        }
    }
}
