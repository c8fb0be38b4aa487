using System.Windows;

// Generic.xaml under src/Themes holds the default style of BehaviorControlBlock; no theme-specific dictionaries.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
