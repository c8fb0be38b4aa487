/*
 * Maps UI culture names to the prefixes that select a language's display name in device frame
 * metadata. DeviceFramePopulator looks up the current UI culture here and passes the prefix to the
 * properties panel.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.DeviceFrames
{
    public static class SupportedDeviceFrameLanguages
    {
        /// <summary>
        /// Keys are full culture names matched exactly, so only these seven cultures get a prefix.
        /// Any other culture, such as "en-GB", finds no entry, and the populator leaves the frame
        /// name empty. One static instance is shared by every caller.
        /// </summary>
        public static Dictionary<string, string> CulturePrefixToMetadataPrefixDictionary { get; } = new Dictionary<string, string>
        {
            { englishCulturePrefix, englishMetadataPrefix },
            { germanCulturePrefix, germanMetadataPrefix },
            { japaneseCulturePrefix, japaneseMetadataPrefix },
            { frenchCulturePrefix, frenchMetadataPrefix },
            { chineseCulturePrefix, chineseMetaDataPrefix },
            { spanishCulturePrefix, spanishMetaDataPrefix },
            { portugueseCulturePrefix,  portugueseMetaDataPrefix}
        };

        private const string englishCulturePrefix = "en-US";
        private const string germanCulturePrefix = "de-DE";
        private const string japaneseCulturePrefix = "ja-JP";
        private const string frenchCulturePrefix = "fr-FR";
        private const string chineseCulturePrefix = "zh-CN";
        private const string spanishCulturePrefix = "es-ES";
        private const string portugueseCulturePrefix = "pt-BR";
        private const string englishMetadataPrefix = "ENU:";
        private const string germanMetadataPrefix = "DEU:";
        private const string japaneseMetadataPrefix = "JPN:";
        private const string frenchMetadataPrefix = "FRA:";
        private const string chineseMetaDataPrefix = "CHS:";
        private const string spanishMetaDataPrefix = "ESN:";
        private const string portugueseMetaDataPrefix = "PTB:";
    }
}
