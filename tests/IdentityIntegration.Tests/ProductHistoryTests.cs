namespace IdentityIntegration.Tests
{
    using System;
    using System.Linq;
    using EditionConstantsCS;
    using Xunit;

    public class ProductHistoryTests
    {
        [Fact]
        public void HistoryHoldsTheCurrentVersionAndNeverGoesBack()
        {
            var history = IdentityProductHistory.ProductHistory;
            // A three-part key, so the table's entry for this version must also have three parts
            // for the lookup to find it.
            var current = new Version($"{ProductVersion.CurrMajor}.{ProductVersion.CurrMinor}.{ProductVersion.CurrMaint}");

            Assert.Equal(new Version(22, 6, 0, 0), history[current]);
            var mapped = history.OrderBy(entry => entry.Key).Select(entry => entry.Value).ToList();
            Assert.Equal(mapped.OrderBy(version => version), mapped);
        }
    }
}
