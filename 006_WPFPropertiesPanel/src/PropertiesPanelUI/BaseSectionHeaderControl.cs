/*
 * Provides a properties-panel section header whose title, effect count, buttons, commands and
 * bypass switch are exposed as dependency properties for XAML binding. The displayed title is the
 * computed TitleWithNumEffectsAffected property, which is not a dependency property, so the class
 * also implements INotifyPropertyChanged to announce when it changes. Changes to Title,
 * NumEffectsAffected or TitleExtension reach the static callback OnBindingChanged, which raises
 * that notification whether the value came from a binding, a style or a CLR setter. The remaining
 * properties are plain storage that the header's template reads, and nothing in this class reacts
 * to them.
 */
namespace WPFPropertiesPanel.PropertiesPanelUI
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using InteropDependencies.Effects;
    using NeverTranslateNS;

    public class BaseSectionHeaderControl : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Title defaults to an empty string and is registered with OnBindingChanged, because
        /// bindings and styles call SetValue directly and skip the CLR setter, so the callback is
        /// what refreshes the combined title.
        /// </summary>
        public static readonly DependencyProperty TitleProperty  = DependencyProperty.Register("Title", typeof(string), typeof(BaseSectionHeaderControl), new PropertyMetadata(string.Empty, OnBindingChanged));

        /// <summary>
        /// The default of -1 shows no count, since the combined title adds a suffix only for values
        /// above 1.
        /// </summary>
        public static readonly DependencyProperty NumEffectsAffectedProperty = DependencyProperty.Register("NumEffectsAffected", typeof(int), typeof(BaseSectionHeaderControl), new PropertyMetadata(-1, OnBindingChanged));

        /// <summary>
        /// TitleExtension also raises the combined-title notification, although the
        /// TitleWithNumEffectsAffected getter never reads it.
        /// </summary>
        public static readonly DependencyProperty TitleExtensionProperty = DependencyProperty.Register("TitleExtension", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false, OnBindingChanged));

        /// <summary>
        /// The revert button defaults to shown, while the delete and collapse flags default to
        /// false.
        /// </summary>
        public static readonly DependencyProperty HasRevertButtonProperty = DependencyProperty.Register("HasRevertButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(true));

        public static readonly DependencyProperty RevertCommandProperty = DependencyProperty.Register("RevertCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty HasDeleteButtonProperty = DependencyProperty.Register("HasDeleteButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false));

        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        /// <summary>
        /// EffectType starts as EffectType.Invalid until a binding or setter supplies a real type.
        /// </summary>
        public static readonly DependencyProperty EffectTypeProperty = DependencyProperty.Register("EffectType", typeof(EffectType), typeof(BaseSectionHeaderControl), new PropertyMetadata(EffectType.Invalid));

        public static readonly DependencyProperty HasCollapseButtonProperty = DependencyProperty.Register("HasCollapseButton", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false));

        public static readonly DependencyProperty CollapseCommandProperty = DependencyProperty.Register("CollapseCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty SetBypassAttributeValuesCommandProperty = DependencyProperty.Register("SetBypassAttributeValuesCommand", typeof(ICommand), typeof(BaseSectionHeaderControl), new PropertyMetadata(null));

        public static readonly DependencyProperty IsBypassedProperty = DependencyProperty.Register("IsBypassed", typeof(bool), typeof(BaseSectionHeaderControl), new PropertyMetadata(false));

        /// <summary>
        /// The bypass switch starts collapsed, so it stays hidden until a value is set.
        /// </summary>
        public static readonly DependencyProperty BypassSwitchVisibilityProperty = DependencyProperty.Register("BypassSwitchVisibility", typeof(Visibility), typeof(BaseSectionHeaderControl), new PropertyMetadata(Visibility.Collapsed));

        /// <summary>
        /// In the shown code this event is raised only for the name TitleWithNumEffectsAffected.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied to a local so that a subscriber removed between the null check
            // and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// The cast holds because this callback is registered only on properties owned by
        /// BaseSectionHeaderControl, so the sender is this class or a subclass.
        /// </summary>
        private static void OnBindingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((BaseSectionHeaderControl)sender).OnBindingChanged();
        }

        private void OnBindingChanged()
        {
            OnPropertyChanged("TitleWithNumEffectsAffected");
        }

        public string Title
        {
            get => (string)GetValue(TitleProperty);
            set
            {
                SetValue(TitleProperty, value);
                // The callback fires only when the effective value actually changes, so this line
                // also raises the notification when the same value is assigned again; on a real
                // change, listeners are notified twice.
                OnPropertyChanged("TitleWithNumEffectsAffected");
            }
        }

        public int NumEffectsAffected
        {
            get => (int)GetValue(NumEffectsAffectedProperty);
            set
            {
                SetValue(NumEffectsAffectedProperty, value);
                OnPropertyChanged("TitleWithNumEffectsAffected");
            }
        }

        public string TitleWithNumEffectsAffected
        {
            get
            {
                // For Title "Fill" and a count of 3 the result is "Fill (3)"; a count of 1, 0 or
                // -1 gives plain "Fill". string.Format uses the current culture for the number.
                string extension = (NumEffectsAffected > 1) ? string.Format(NeverTranslateClass.NeverTranslate(" ({0})"), NumEffectsAffected) : string.Empty;
                // A null Title is treated as empty by string concatenation, so this never returns
                // null.
                return Title + extension;
            }
        }

        public bool TitleExtension
        {
            get => (bool)GetValue(TitleExtensionProperty);
            set => SetValue(TitleExtensionProperty, value);
        }

        public bool HasRevertButton
        {
            get => (bool)GetValue(HasRevertButtonProperty);
            set => SetValue(HasRevertButtonProperty, value);
        }

        public ICommand RevertCommand
        {
            get => (ICommand)GetValue(RevertCommandProperty);
            set => SetValue(RevertCommandProperty, value);
        }

        public bool HasDeleteButton
        {
            get => (bool)GetValue(HasDeleteButtonProperty);
            set => SetValue(HasDeleteButtonProperty, value);
        }

        public ICommand DeleteCommand
        {
            get => (ICommand)GetValue(DeleteCommandProperty);
            set => SetValue(DeleteCommandProperty, value);
        }

        public EffectType EffectType
        {
            get => (EffectType)GetValue(EffectTypeProperty);
            set => SetValue(EffectTypeProperty, value);
        }

        public bool HasCollapseButton
        {
            get => (bool)GetValue(HasCollapseButtonProperty);
            set => SetValue(HasCollapseButtonProperty, value);
        }

        public ICommand CollapseCommand
        {
            get => (ICommand)GetValue(CollapseCommandProperty);
            set => SetValue(CollapseCommandProperty, value);
        }

        public ICommand SetBypassAttributeValuesCommand
        {
            get => (ICommand)GetValue(SetBypassAttributeValuesCommandProperty);
            set => SetValue(SetBypassAttributeValuesCommandProperty, value);
        }

        public bool IsBypassed
        {
            get => (bool)GetValue(IsBypassedProperty);
            set => SetValue(IsBypassedProperty, value);
        }

        public Visibility BypassSwitchVisibility
        {
            get => (Visibility)GetValue(BypassSwitchVisibilityProperty);
            set => SetValue(BypassSwitchVisibilityProperty, value);
        }

        public BaseSectionHeaderControl()
        {
        }
    }
}
