namespace WPFPropertiesPanel.Tests
{
    using System.Collections.Generic;
    using Prism.Events;
    using WPFPropertiesPanel.Effects;
    using WPFPropertiesPanel.SelectionLogic;
    using WPFPropertiesPanel.ViewModel.Annotations;

    // What the panel builds its effect and behaviour view models with: the editor's panel and
    // services (the freezer writing into the panel's call list, to show what an edit encloses),
    // the setter provider, the timeline selection state and the effect modifier.
    public abstract class EffectViewModelTests
    {
        protected readonly PanelDouble _panel = new PanelDouble();
        protected readonly EditorServices _host;
        protected readonly GetPropertySetterProvider _setters;
        protected readonly TimelineSelectionState _selection;
        protected readonly EffectModifier _modifier;

        protected EffectViewModelTests()
        {
            _host = new EditorServices(_panel.Calls);
            _setters = new GetPropertySetterProvider(_host);
            _selection = new TimelineSelectionState(new CalloutSelectionStateViewModel(), _panel.Panel, new EventAggregator());
            _modifier = new EffectModifier(_panel.Panel);
        }

        protected List<string> Calls => _panel.Calls;
    }
}
