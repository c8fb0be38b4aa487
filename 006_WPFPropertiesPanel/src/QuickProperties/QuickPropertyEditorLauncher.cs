/*
 * Opens the quick-property editor as a modal dialog. The constructor requires every dependency to
 * be non-null. Launch then builds a new editor view model from the gate, view-model creator,
 * linking service and URL launcher, wraps it in the editor content view, and hands that to the
 * reusable dialog wrapper together with the application's main window.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;

namespace WPFPropertiesPanel.QuickProperties
{
	public  class QuickPropertyEditorLauncher : IQuickPropertyEditorLauncher
	{
		private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
		private readonly IReusableDialogWrapper _reusableDialogWrapper;
		private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
		private readonly IQuickProperties _quickPropertiesGate;
		private readonly IQuickPropertyLinkingService _quickPropertyLinkingService;
		private readonly IUrlLauncherGate _urlLauncherGate;

		public QuickPropertyEditorLauncher(IReusableDialogWrapper reusableDialogWrapper, IApplicationMainWindowWrapper applicationMainWindowWrapper, IQuickProperties quickPropertiesGate, 
										   IQuickPropertyViewModelCreator quickPropertyViewModelCreator, IQuickPropertyLinkingService quickPropertyLinkingService, IUrlLauncherGate urlLauncherGate)
		{
			_reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
			_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
			_quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
			_quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
			_quickPropertyLinkingService = quickPropertyLinkingService ?? throw new ArgumentNullException(nameof(quickPropertyLinkingService));
			_urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
		}

		public void Launch()
		{
			// A fresh view model is made on each call, so no editor state carries over from an
			// earlier launch.
			var quickPropertyEditorViewModel = new QuickPropertyEditorViewModel(_quickPropertiesGate, _quickPropertyViewModelCreator, _quickPropertyLinkingService, _urlLauncherGate);
			var quickPropertyEditorContent = new QuickPropertyEditorContent(quickPropertyEditorViewModel);

			// The content already has the view model as its DataContext, which its constructor
			// sets.
			_reusableDialogWrapper.ShowModal(quickPropertyEditorContent, _applicationMainWindowWrapper.Window, false);
		}
	}
}
