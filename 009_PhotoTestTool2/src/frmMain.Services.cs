/*
 * Nested helper types that let the main form hand services to other code. CustomSite puts the
 * form's providers and the thumbnail cache into a site's service container.
 * RasterizationDataProvider adds one sprite on top of another service provider. Three settings
 * providers collect split, join and copy-orientation choices by showing a modal dialog owned by
 * the given window. A placeholder class fills the property grid when no layer is selected.
 */
using ControlLibrary;
using CoreUI.GoogleAnalytics;
using Cyotek.Windows.Forms;
using PhotoshopInterop;
using PhotoTestTool2.CustomUI;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.Localization;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.UpdateChecker;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;
using SixLabors.ImageSharp.Processing;
using SpriteLib;
using SystemDialogs;
using System;
using System.Collections.Concurrent;
using System.Collections.Frozen;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using static SystemDialogs.DialogResultExtensions;

namespace PhotoTestTool2;

public sealed partial class frmMain :
	GATrackedForm,
	IParentWindowProviderWinForms,
	IErrorCollector,
	IUserInteractionProvider,
	IMessageBoxProvider,
	IFileSelectionService,
	IShowInExplorer,
	IUpdaterUiProvider,
	IImageProvider,
	IItemsProvider<TemplateImageLayerInfo>,
	IItemsProviderEx<GradientMap>
{
	/// <summary>
	/// Stands in as the property grid's selected object when there is nothing to edit. Its only
	/// property has a getter and no setter, so the grid shows a single localized text row that
	/// cannot be edited.
	/// </summary>
	private sealed class EmptyPropertyGridHandler
	{
		[LocalizedDisplayName(nameof(StringResources.MainFormSelectedLayerProps))]
		[LocalizedDescription(nameof(StringResources.MainFormEmptyLayerDesc))]
		public string FakeProp { get; } = StringResources.MainFormEmptyLayerName;
	}
	
	private sealed class CustomSite : CustomSiteBase
	{
		public CustomSite(
			IImageProvider imageProvider,
			IItemsProvider<TemplateImageLayerInfo> imageLayersProvider,
			IItemsProviderEx<GradientMap> gradientMapProvider,
			ThumbnailCache cache,
			IComponent component,
			IDetectorVersionProvider detectorVersionProvider,
			string name)
			: base(component, name)
		{
			// Each instance is registered under its interface or class type, so a sited component
			// that asks for one of these five types gets the instance passed to this constructor.
			serviceProvider
				.AddService(typeof(ThumbnailCache), cache)
				.AddService(typeof(IImageProvider), imageProvider)
				.AddService(typeof(IDetectorVersionProvider), detectorVersionProvider)
				.AddService(typeof(IItemsProvider<TemplateImageLayerInfo>), imageLayersProvider)
				.AddService(typeof(IItemsProviderEx<GradientMap>), gradientMapProvider);
		}
	}
	
	/// <summary>
	/// Provides <see cref="TemplateSpriteInfo"/> while rasterizing template image layers.
	/// </summary>
	private sealed class RasterizationDataProvider : IServiceProvider
	{
		private readonly IServiceProvider anotherProvider;
		private readonly TemplateSpriteInfo sprite;

		public RasterizationDataProvider(TemplateSpriteInfo sprite, IServiceProvider anotherProvider)
		{
			this.sprite = sprite;
			this.anotherProvider = anotherProvider;
		}
		
		/// <summary>
		/// Only a request for TemplateSpriteInfo is answered here. Every other type is forwarded,
		/// so a request for ThumbnailCache returns whatever anotherProvider gives.
		/// </summary>
		public object? GetService(Type serviceType)
		{
			if (serviceType == typeof(TemplateSpriteInfo))
			{
				return sprite;
			}
			return anotherProvider.GetService(serviceType);
		}
	}
	
	private sealed class SplitSettingsProvider(IWin32Window owner) : ISplitOrientationSettingsProvider
	{
		public SplitOrientationSettings GetSettings(TemplateInfo template)
		{
			using SplitDocumentsForm form = new(template);
			// The return expression is evaluated before the using declaration disposes the form at
			// the end of the method, so the dialog's properties are read while the form is still
			// alive.
			return new(form.ShowDialog(owner).ToUserResponse(), form.Paths!, form.SourceFilesAction!.Value);
		}
	}
	
	private sealed class JoinSettingsProvider(IWin32Window owner) : IJoinOrientationSettingsProvider
	{
		public JoinOrientationSettings GetSettings(Ptt2Project project, TemplateInfo template)
		{
			using JoinDocumentsForm form = new(project, template);
			// Works like the split provider. The join dialog also gets the project, and its canvas
			// size, target path and source-files action go into the result.
			return new(form.ShowDialog(owner).ToUserResponse(), form.CanvasSize!.Value, form.TargetPath!, form.SourceFilesAction.Value);
		}
	}
	
	private sealed class CopyOrientationSettingsProvider(IWin32Window owner) : ICopyOrientationSettingsProvider
	{
		public CopyOrientationSettings GetSettings(TemplateInfo templateInfo, string projectName)
		{
			using TemplateOrientationForm form = new(templateInfo, projectName);
			// The copy dialog's single Result is paired with the user's response to it.
			return new(form.ShowDialog(owner).ToUserResponse(),  form.Result);
		}
	}
	
	internal static class NativeMethods
	{
		/// <summary>
		/// P/Invoke to the Win32 SendMessage, which sends a message to the window handle and
		/// returns that window's reply.
		/// </summary>
		[DllImport("User32.dll")]
		public static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wp, IntPtr lp);
	}
}
