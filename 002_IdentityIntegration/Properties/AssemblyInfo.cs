// The default styles of this assembly's controls (StepPanel) are in Themes/Generic.xaml.
[assembly: System.Windows.ThemeInfo(System.Windows.ResourceDictionaryLocation.None, System.Windows.ResourceDictionaryLocation.SourceAssembly)]
