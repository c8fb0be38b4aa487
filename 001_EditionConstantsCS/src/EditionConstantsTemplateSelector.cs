/*
 * Picks a WPF DataTemplate by the build's edition rather than by the bound item.
 */
namespace EditionConstantsCS
{
    using System.Windows;
    using System.Windows.Controls;

    public class EditionConstantsTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RetailTemplate { get; set; }

        public DataTemplate CnJTemplate { get; set; }

        public DataTemplate PassiveLicensingTemplate { get; set; }

        public DataTemplate BetaTemplate { get; set; }

        /// <summary>
        /// Item and container are used only for the fallback. The checks run in the order Retail,
        /// CnJ, PassiveLicensing, Beta; an EditionId that matches none goes to the base selector,
        /// which returns null. An unset template property also yields null.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (EditionConstants.EditionId == (int)Editions.Retail)
            {
                return this.RetailTemplate;
            }

            if (EditionConstants.EditionId == (int)Editions.CnJ)
            {
                return this.CnJTemplate;
            }

            if (EditionConstants.EditionId == (int)Editions.PassiveLicensing)
            {
                return this.PassiveLicensingTemplate;
            }

            if (EditionConstants.EditionId == (int)Editions.Beta)
            {
                return this.BetaTemplate;
            }

            return base.SelectTemplate(item, container);
        }
    }
}
