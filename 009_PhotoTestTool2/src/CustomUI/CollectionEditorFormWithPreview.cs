/*
 * Hosts the method collection editor beside a live preview panel. The preview mode, either all
 * methods or only the one in the property grid, is read from user settings and saved back whenever
 * the user switches it. List edits, item property changes and selection changes raise
 * PreviewNeeded, but only when they matter to the current mode. The embedded PreviewControl pulls
 * its template through ITemplateProvider: CreateTemplate gathers the methods, swaps
 * special-position face insertions for clones without that flag, wraps them with the item
 * descriptor and renders them through one shared CustomTemplateCreator. The form also acts as the
 * preview's ISite, passing service lookups to the injected service provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using GeometryPrimitives;

using PhotoTestTool2.CustomUI.CollectionEditor;
using PhotoTestTool2.Methods;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;

namespace PhotoTestTool2.CustomUI
{
	internal class CollectionEditorFormWithPreview : CollectionEditorForm<SQMethodBase>,
		PreviewControl.ITemplateProvider,
		ISite
	{
		private Control previewControl;
		/// <summary>
		/// Starts from the saved setting; RadioAll_CheckedChanged keeps the field and the setting
		/// in step.
		/// </summary>
		private bool useAllMethodsInPreview = Properties.Settings.Default.MethodsEditorAllMethodsPreview;

		private readonly CustomTemplateCreator templateCreator = new CustomTemplateCreator();

		public event EventHandler PreviewNeeded;

		public CollectionEditorFormWithPreview(List<SQMethodBase> items, IItemDescriptor<SQMethodBase> typeDescriptor, IServiceProvider serviceProvider)
			: base(items, typeDescriptor, serviceProvider)
		{
			Load += (_, _) => WindowState = FormWindowState.Maximized;

			previewControl = CreatePreviewControl();
			AdditionalControl = previewControl;
		}

		private Control CreatePreviewControl()
		{
			// The preview uses this form both as its site for service lookup and as its template
			// source.
			var nextPreviewControl = new PreviewControl
			{
				Dock = DockStyle.Fill,
				Site = this,
				TemplateProvider = this,
				ImagesLoadMode = PreviewControl.ImageLoadModes.ImageProviderService,
				CancelMode = CancellationTokenQueue.CancelMode.All
			};

			var panel = new Panel
			{
				Dock = DockStyle.Fill
			};

			var modeLayout = new FlowLayoutPanel
			{
				Dock = DockStyle.Top,
				FlowDirection = FlowDirection.LeftToRight,
				AutoSize = true,
				AutoSizeMode = AutoSizeMode.GrowAndShrink
			};

			var modeLabel = new Label
			{
				Text = StringResources.CollectionEditorFormWithPreviewCreatePreviewControlModeLabelText,
				Dock = DockStyle.Left,
				AutoSize = true,
				TextAlign = ContentAlignment.MiddleLeft
			};

			var rbAll = new RadioButton
			{
				Text = StringResources.CollectionEditorFormWithPreviewCreatePreviewControlRadioAllText,
				Checked = useAllMethodsInPreview,
				AutoSize = true
			};

			var rbSelected = new RadioButton
			{
				Text = StringResources.CollectionEditorFormWithPreviewCreatePreviewControlRadioCurrentText,
				Checked = !useAllMethodsInPreview,
				AutoSize = true
			};

			// Only rbAll is wired: both buttons share one panel, so selecting either one flips
			// rbAll and a single handler covers both directions.
			rbAll.CheckedChanged += RadioAll_CheckedChanged;

			modeLayout.Controls.Add(modeLabel);
			modeLayout.Controls.Add(rbAll);
			modeLayout.Controls.Add(rbSelected);

			panel.Controls.Add(nextPreviewControl);
			// Added after the Fill control, so it gets the top strip first and the preview fills
			// the rest.
			panel.Controls.Add(modeLayout);

			return panel;
		}

		private void RadioAll_CheckedChanged(object sender, EventArgs e)
		{
			useAllMethodsInPreview = (sender as RadioButton).Checked;
			Properties.Settings.Default.MethodsEditorAllMethodsPreview = useAllMethodsInPreview;
			// The mode is saved at once, so it persists even if the editor is closed without
			// confirming.
			Properties.Settings.Default.Save();

			DoPreview();
		}

		protected override void OnItemsListChanged()
		{
			base.OnItemsListChanged();
			// In single mode, list changes are left to the selection handlers.
			if (useAllMethodsInPreview)
				DoPreview();
		}

		protected override void OnSelectedItemChanged(SQMethodBase itemChanged)
		{
			base.OnSelectedItemChanged(itemChanged);
			// In single mode, edits to an item other than the one in the grid cannot change the
			// preview, so they are skipped.
			if (!useAllMethodsInPreview && propertyGrid.SelectedObject as SQMethodBase != itemChanged)
				return;

			DoPreview();
		}

		protected override void OnItemsSelectionChanged()
		{
			base.OnItemsSelectionChanged();
			// In all-methods mode the previewed set does not depend on the selection.
			if (!useAllMethodsInPreview)
				DoPreview();
		}

		private void DoPreview() => PreviewNeeded?.Invoke(this, EventArgs.Empty);

		private TemplateInfo CreateTemplate()
		{
			List<SQMethodBase> methods;
			if (useAllMethodsInPreview)
				methods = currentList.ToList();
			else
			{
				var method = propertyGrid.SelectedObject as SQMethodBase;
				methods = method?.EnumerableFromItem().ToList();
			}

			// No selection or an empty list yields no template, meaning there is nothing to
			// preview.
			if (methods == null || methods.Count == 0)
				return null;

			// Taken from the first method before any replacement; 0 when it has no user image.
			byte imageIndex = methods.First().UserImage?.ImageIndex ?? 0;

			methods = FixSpecialFacePositionForPreview(methods);

			methods = itemDescriptor.Wrap(methods).ToList();

			return templateCreator.CreateTemplate(new SizeD(1024, 1024), methods, imageIndex);
		}

		private static List<SQMethodBase> FixSpecialFacePositionForPreview(List<SQMethodBase> methods)
		{
			// Indexes are collected first, so the list can be changed inside the loop.
			foreach (var idx in methods.Select((m, i) => new {method = m, idx = i})
					.Where(x => x.method is SQMethodFaceInsertion sqm && sqm.SpecialPosition)
					.Select(x => x.idx).ToList())
			{
				// Cloned so the edited item keeps SpecialPosition true; only the preview copy has
				// it cleared.
				var fi = (SQMethodFaceInsertion) methods[idx].Clone();
				fi.SpecialPosition = false;
				methods[idx] = fi;
			}

			return methods;
		}

		protected override void Dispose(bool disposing)
		{
			// Detached from the base form before the preview panel is disposed.
			AdditionalControl = null;
			previewControl?.Dispose();
			templateCreator.Dispose();
			base.Dispose(disposing);
		}

		#region PreviewControl.ITemplateProvider

		TemplateInfo PreviewControl.ITemplateProvider.CreateTemplate() => CreateTemplate();

		bool PreviewControl.ITemplateProvider.CleanupTemplate(TemplateInfo templateInfo) => templateCreator.CleanupTemplate(templateInfo);

		#endregion

		#region ISite

		/// <summary>
		/// Minimal site: no component, container or name, and the name setter ignores its value.
		/// </summary>
		IComponent ISite.Component => null;
		IContainer ISite.Container => null;
		bool ISite.DesignMode => false;
		string ISite.Name { get => null; set { } }

		/// <summary>
		/// Lookups go to the provider the form was built with.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType) => serviceProvider.GetService(serviceType);

		#endregion
	}
}
