/*
 * Holds one fixed lookup table that pairs three-part version numbers with four-part version
 * numbers. Its 25 keys run from 19.0.0 to 20.0.13 and are all distinct, and the values never
 * decrease as the keys rise. Several keys share a value; for example, 20.0.6 through 20.0.13 all
 * map to 22.6.0.0.
 */
using System;
using System.Collections.Generic;
using NeverTranslateNS;

namespace IdentityIntegration
{
    /// <summary>
    /// Static and stateless apart from the table, so every caller reads the same instance.
    /// </summary>
    public static class IdentityProductHistory
    {
        public static Dictionary<Version, Version> ProductHistory { get; } = new Dictionary<Version, Version>
        {
            { new Version(NeverTranslateClass.NeverTranslate("19.0.0")), new Version(NeverTranslateClass.NeverTranslate("16.5.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.1")), new Version(NeverTranslateClass.NeverTranslate("17.0.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.2")), new Version(NeverTranslateClass.NeverTranslate("17.1.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.3")), new Version(NeverTranslateClass.NeverTranslate("18.4.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.4")), new Version(NeverTranslateClass.NeverTranslate("18.12.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.5")), new Version(NeverTranslateClass.NeverTranslate("19.0.2.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.6")), new Version(NeverTranslateClass.NeverTranslate("20.0.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.7")), new Version(NeverTranslateClass.NeverTranslate("21.1.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.8")), new Version(NeverTranslateClass.NeverTranslate("21.3.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.9")), new Version(NeverTranslateClass.NeverTranslate("21.3.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("19.0.10")), new Version(NeverTranslateClass.NeverTranslate("21.5.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.0")), new Version(NeverTranslateClass.NeverTranslate("22.2.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.1")), new Version(NeverTranslateClass.NeverTranslate("22.2.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.2")), new Version(NeverTranslateClass.NeverTranslate("22.2.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.3")), new Version(NeverTranslateClass.NeverTranslate("22.4.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.4")), new Version(NeverTranslateClass.NeverTranslate("22.4.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.5")), new Version(NeverTranslateClass.NeverTranslate("22.5.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.6")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.7")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.8")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.9")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.10")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.11")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.12")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) },
            { new Version(NeverTranslateClass.NeverTranslate("20.0.13")), new Version(NeverTranslateClass.NeverTranslate("22.6.0.0")) }
        };
    }
}
