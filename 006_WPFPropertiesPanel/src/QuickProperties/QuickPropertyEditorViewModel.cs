/*
 * Builds the editor's list of quick properties from the gate when constructed and keeps the
 * linking service's linkability flags current after every change to the list. Link and unlink go
 * to the linking service, which changes the list; moves are done here with
 * ObservableCollection.Move. Every change is followed by EvaluateLinkability, since
 * CanBeLinkedToQuickPropertyAbove depends on order and links. Only the primary button passes the
 * list to the gate; until then no edit reaches the template.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using InteropDependencies.ExternalWebAccess;
    using InteropDependencies.QuickProperties;
    using WPFCommonViewModel.Command;
    using WPFElementsRes.Properties;
    using WPFSharedFiles.Dialogs;

    /// <summary>
    /// The quick property editor: the selected template's quick properties in order, which the
    /// user links (with the one above), unlinks and moves. The primary button hands the result to
    /// the gate; the secondary button drops it.
    /// </summary>
    public class QuickPropertyEditorViewModel : ReusableDialogViewModel
    {
        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IQuickPropertyLinkingService _quickPropertyLinkingService;
        private readonly IUrlLauncherGate _urlLauncherGate;

        public QuickPropertyEditorViewModel(IQuickProperties quickPropertiesGate, IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickPropertyLinkingService quickPropertyLinkingService, IUrlLauncherGate urlLauncherGate)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            // The creator is needed only to build the list here, so it is checked but not kept.
            if (quickPropertyViewModelCreator == null)
            {
                throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            }

            _quickPropertyLinkingService = quickPropertyLinkingService ?? throw new ArgumentNullException(nameof(quickPropertyLinkingService));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            HeaderText = Resources.IDS_QuickPropertyEditor_Title;
            PrimaryButtonText = Resources.IDS_OK;
            SecondaryButtonText = Resources.IDS_Cancel;

            QuickProperties = new ObservableCollection<IQuickPropertyEditorQuickProperty>(
                quickPropertyViewModelCreator.CreateEditorViewModels(_quickPropertiesGate.GetQuickProperties()));
            // Sets CanBeLinkedToQuickPropertyAbove on each item before the view first asks
            // LinkCommand whether it can run.
            _quickPropertyLinkingService.EvaluateLinkability(QuickProperties);

            LinkCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(Link, quickProperty => quickProperty != null && quickProperty.CanBeLinkedToQuickPropertyAbove);
            // Unlink is offered only for an item that stands for more than one object, the same
            // test as IsLinked.
            UnlinkCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(Unlink, quickProperty => quickProperty != null && quickProperty.LinkedObjectIds.Count > 1);
            LearnMoreCommand = new RelayCommand(() => _urlLauncherGate.LaunchUrl(_urlLauncherGate.GetRedirectUrl(UrlLauncherTarget.QuickPropertyEditorLearnMore)));
        }

        public ObservableCollection<IQuickPropertyEditorQuickProperty> QuickProperties { get; }

        public ICommand LinkCommand { get; }

        public ICommand UnlinkCommand { get; }

        public ICommand LearnMoreCommand { get; }

        /// <summary>
        /// Moves a dragged quick property to the given place in the list.
        /// </summary>
        public void MoveQuickProperty(QuickPropertyEditorDragData dragData, int newIndex)
        {
            var oldIndex = QuickProperties.IndexOf(dragData.QuickProperty);
            // Unknown items, targets out of range and a move onto the same place are ignored; with
            // 4 items, index 4 does nothing while index 3 moves the item to the end.
            if (oldIndex < 0 || newIndex < 0 || newIndex >= QuickProperties.Count || oldIndex == newIndex)
            {
                return;
            }

            QuickProperties.Move(oldIndex, newIndex);
            // A move changes which item sits above which, so linkability is evaluated again.
            _quickPropertyLinkingService.EvaluateLinkability(QuickProperties);
        }

        protected override void PrimaryButtonHandler()
        {
            // The gate gets the list in its current order, with its links, before the base handler
            // runs.
            _quickPropertiesGate.ApplyQuickPropertyEditorChanges(QuickProperties);
            base.PrimaryButtonHandler();
        }

        private void Link(IQuickPropertyEditorQuickProperty quickProperty)
        {
            _quickPropertyLinkingService.LinkObjects(QuickProperties, quickProperty);
            _quickPropertyLinkingService.EvaluateLinkability(QuickProperties);
        }

        private void Unlink(IQuickPropertyEditorQuickProperty quickProperty)
        {
            _quickPropertyLinkingService.UnlinkObjects(QuickProperties, quickProperty);
            _quickPropertyLinkingService.EvaluateLinkability(QuickProperties);
        }
    }
}
