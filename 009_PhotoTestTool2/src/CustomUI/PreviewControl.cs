/*
 * User control with a list of test photos beside an image view that shows a preview made from a
 * template for the selected photo. Photos come from built-in test folders, from an IImageProvider
 * service obtained through Site, or from the Images collection, whose changes are mirrored into
 * the list view and its ImageList. A selection change or the template provider's PreviewNeeded
 * event starts an update. Each update creates a template on a pool thread, generates the preview,
 * waits for the previous update, and applies its result only if its token was not cancelled.
 * TemplateProvider must be set before a preview is requested.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using IOLib;
using PhotoTestTool2.Core;
using PhotoTestTool2.Images;
using PhotoTestTool2.Processing;
using PhotoTestTool2.Project;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using ControlLibrary;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;
using System.Collections.Specialized;

namespace PhotoTestTool2.CustomUI;

public class PreviewControl: UserControl
{
	/// <summary>
	/// With the default UserSpecified mode, the constructor's LoadImages only selects the first
	/// item, if there is one.
	/// </summary>
	private ImageLoadModes imagesLoadMode = ImageLoadModes.UserSpecified;

	public enum ImageLoadModes
	{
		DefaultImageSet,
		ImageProviderService,
		UserSpecified
	}

	public interface IImageProvider
	{
		IEnumerable<ImageWithThumbnail> GetImages();
	}

	private ITemplateProvider _templateProvider;
	public interface ITemplateProvider
	{
		TemplateInfo CreateTemplate();
		bool CleanupTemplate(TemplateInfo templateInfo);
		event EventHandler PreviewNeeded;
	}

	public ITemplateProvider TemplateProvider
	{
		get => this._templateProvider;
		// Moves the PreviewNeeded subscription from the old provider to the new one, so only the
		// current provider triggers previews.
		set
		{
			if (this._templateProvider != null)
			{
				this._templateProvider.PreviewNeeded -= this._templateProvider_PreviewNeeded;
			}
			this._templateProvider = value;
			if (this._templateProvider != null)
			{
				this._templateProvider.PreviewNeeded += this._templateProvider_PreviewNeeded;
			}
		}
	}

	public ImageLoadModes ImagesLoadMode
	{
		get => imagesLoadMode;
		set
		{
			if (imagesLoadMode != value)
			{
				// The list is cleared while the old mode is still set, so default images are
				// disposed when leaving DefaultImageSet. Only then are images for the new mode
				// loaded.
				ClearTestImages();
				imagesLoadMode = value;
				LoadImages();
			}
		}
	}
	public ObservableCollection<ImageWithThumbnail> Images { get; } = new ();

	private ThumbnailCache thumbnailCache;
	public bool ShowLoadingMessage { private get; set; } = true;

	private IDetectorVersionProvider detectorVersionProvider = Ptt2Project.DefaultDetectorVersionProvider;
	private Task lastTask;
	private LocalProcessing localProcessing = new ();
	private readonly CancellationTokenQueue cancelTokenQueue = new ();
	private string lastProcessingResultMessage = "";

	private IContainer components;
	private CustomImageView customImageView;
	private ListView photosListView;
	private ImageList photosImageList;

	public PreviewControl()
	{
		this.Images.CollectionChanged += this.Images_CollectionChanged;
		this.InitializeComponent();
		this.LocalizeComponent();
		this.customImageView.FixZoomMode = Settings.Default.FixZoomModeEnabled;
		// Scales the designer's 128×128 thumbnail size to the control's device DPI.
		this.photosImageList.ImageSize = this.LogicalToDeviceUnits(this.photosImageList.ImageSize);
		this.LoadImages();
	}

	private void LocalizeComponent()
	{
		this.customImageView.FitButtonText = StringResources.ButtonFit;
		this.customImageView.PhoneButtonText = StringResources.MainFormZoomAsMobileText;
	}

	public override ISite Site
	{
		get => base.Site;
		set
		{
			base.Site = value;
			// Both services come from the site. Without a site or service, the thumbnail cache is
			// null and the detector provider falls back to the project default.
			this.thumbnailCache = (ThumbnailCache)this.Site?.GetService(typeof(ThumbnailCache));
			this.detectorVersionProvider = (IDetectorVersionProvider)this.Site?.GetService(typeof(IDetectorVersionProvider))
				?? Ptt2Project.DefaultDetectorVersionProvider;
		}
	}

	public CustomImageView GetImageView()
	{
		return this.customImageView;
	}
	
	#region Испытательные изображения
	
	private void Images_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		void addItems(IList items, int startingIndex)
		{
			foreach (ImageWithThumbnail imageWithThumbnail in items)
			{
				this.photosImageList.Images.Add(imageWithThumbnail.Path, imageWithThumbnail.Thumbnail.ToBitmap());
			}

			var newListViewItems =  items.Cast<ImageWithThumbnail>()
				.Select(x => new ListViewItem(Path.GetFileName(x.Path), x.Path)).ToArray();

			// −1 appends. Otherwise the items are inserted one by one at the same index in
			// reverse, so they end up in their original order; for example, A and B at index 2
			// give B at 2, then A at 2, which leaves A, B.
			if (startingIndex == -1)
			{
				this.photosListView.Items.AddRange(newListViewItems);
			}
			else
			{
				newListViewItems.Reverse().ToList().ForEach(x => this.photosListView.Items.Insert(startingIndex, x));
			}
		}

		void removeItems(IList items)
		{
			foreach (ImageWithThumbnail item in items)
			{
				// A list item matches when its image key is the path and its text is the file
				// name; the ImageList entry is removed by path even when no list item matches.
				ListViewItem lvItem = this.photosListView.Items.Cast<ListViewItem>().FirstOrDefault(
					x => (x.ImageKey == item.Path) && 
						(x.Text == Path.GetFileName(item.Path)));

				if (lvItem != null)
				{
					this.photosListView.Items.Remove(lvItem);
				}

				this.photosImageList.Images.RemoveByKey(item.Path);					
			}
		}
		
		switch (e.Action)
		{
			case NotifyCollectionChangedAction.Add:
				addItems(e.NewItems, e.NewStartingIndex);
				break;
			case NotifyCollectionChangedAction.Remove:
				removeItems(e.OldItems);
				break;
			case NotifyCollectionChangedAction.Replace:
			case NotifyCollectionChangedAction.Move:
				removeItems(e.OldItems);
				addItems(e.NewItems, e.NewStartingIndex);
				break;
			// Reset only empties the list and ImageList; nothing is disposed here.
			case NotifyCollectionChangedAction.Reset:
				this.photosListView.Items.Clear();
				this.photosImageList.Images.Clear();
				break;
		}
	}

	private void LoadImages()
	{
		switch (ImagesLoadMode)
		{
			// The loading modes fall through to the UserSpecified branch, which selects the first
			// item.
			case ImageLoadModes.DefaultImageSet:
				LoadDefaultImages();
				goto case ImageLoadModes.UserSpecified;
			case ImageLoadModes.ImageProviderService:
				LoadImagesFromService();
				goto case ImageLoadModes.UserSpecified;
			case ImageLoadModes.UserSpecified:
				if (photosListView.Items.Count > 0) photosListView.Items[0].Selected = true;				
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(ImagesLoadMode));
		}
	}

	private void LoadDefaultImages()
	{
		var imageFolders = new[] { "30faces", "30other" };
		Size thumbnailSize = this.LogicalToDeviceUnits(new Size(128, 128));
		this.photosImageList.ImageSize = thumbnailSize;
		
		Func<string, Image> thumbnailCreationFunc;
		// With a cache, thumbnails come from it. Otherwise each file is opened read-only and
		// scaled only when width plus height is under 2000; for example, 1200×900 returns null and
		// the file is skipped.
		if (thumbnailCache != null)
			thumbnailCreationFunc = path => thumbnailCache.GetThumbnailImage(path, thumbnailSize,
				TemplateOrientation.Split);
		else
			thumbnailCreationFunc = path =>
			{
				using FileStream stream = new(path, FileMode.Open, FileAccess.Read, FileShare.Read);
				using Image image = Image.FromStream(stream, false, false);

				var size = image.Size;
				if (size.Width + size.Height < 2000)
					return image.GetThumbnailImage(thumbnailSize, true, true);

				return null;
			};

		this.photosListView.BeginUpdate();

		// Only the list view and ImageList are filled here; the Images collection is left
		// untouched.
		string testImagesFolder = FileResourcesPathResolver.Resolve("TestPhotos");

		foreach (var folder in imageFolders)
		{
			var files = Directory.EnumerateFiles(Path.Combine(testImagesFolder, folder));
			foreach (var file in files)
			{
				var image = thumbnailCreationFunc(file);
				if (image == null)
					continue;
				this.photosImageList.Images.Add(file, image);
				this.photosListView.Items.Add(Path.GetFileName(file), file);
			}
		}			

		this.photosListView.EndUpdate();
	}

	private void DisposeDefaultImages()
	{
		// Callable only in DefaultImageSet mode. It disposes every entry of Images, then clears
		// it, which raises Reset.
		if (this.ImagesLoadMode != ImageLoadModes.DefaultImageSet)
			throw new InvalidOperationException();
		
		foreach (var image in Images)
		{
			image.Dispose();
		}
		Images.Clear();
	}

	private void LoadImagesFromService()
	{
		// Throws ArgumentNullException without a Site and InvalidOperationException when the site
		// has no IImageProvider.
		IImageProvider imageProvider = (this.Site ??
		                            throw new ArgumentNullException(nameof(Site),
			                            "Site property must be set to use ImageProviderService mode."))
			.GetService(typeof(IImageProvider)) as IImageProvider;

		if (imageProvider == null)
			throw new InvalidOperationException(
				"Can't get IImageProvider service from specified Site. Service is required for ImageProviderService mode.");

		this.photosListView.BeginUpdate();
		
		var images = imageProvider.GetImages();
		// The ImageList size follows the first image's thumbnail. An empty result keeps the
		// current size.
		var size = images.FirstOrDefault()?.Thumbnail?.Size;
		if (size.HasValue)
			this.photosImageList.ImageSize = new(size.Value.Width, size.Value.Height);

		foreach (var image in images)
		{
			this.photosImageList.Images.Add(image.Path, image.Thumbnail.ToBitmap());
			this.photosListView.Items.Add(Path.GetFileName(image.Path), image.Path);
		}

		this.photosListView.EndUpdate();
	}
	
	private void ClearTestImages()
	{
		this.photosListView.Items.Clear();
		this.photosImageList.Images.Clear();

		if (this.ImagesLoadMode == ImageLoadModes.DefaultImageSet)
		{
			DisposeDefaultImages();
		}
		this.Images.Clear();		
	}
	
	#endregion

	#region Данные для предварительного просмотра

	private async void _templateProvider_PreviewNeeded(object sender, EventArgs e)
	{
		await this.UpdatePreviewAndStatusAsync();
	}

	private async void photosListView_SelectedIndexChanged(object sender, EventArgs e)
	{
		await this.UpdatePreviewAndStatusAsync();
	}
	
	private void SetPreviewImage(Image image)
	{
		// The previous preview image is disposed before it is replaced; null just clears the view.
		ImageUtils.DisposeImage(this.customImageView.ImageBox.Image);
		this.customImageView.ImageBox.Image = image;
	}

	private void SetPreviewImage(string path)
	{
		Image sourceImage = ImageUtils.LocklessLoadImage(path);
		
		this.SetPreviewImage(sourceImage);
	}

	private TemplateInfo CreateTemplate()
	{
		var templateProvider = this.TemplateProvider ?? throw new ArgumentNullException(
			nameof(this.TemplateProvider),
			"Set TemplateProvider first.");

		return templateProvider.CreateTemplate();
	}

	private void CleanupTemplate(TemplateInfo template)
	{
		// A null template is ignored. Provider errors are shown in a message box instead of being
		// thrown.
		if (template == null)
			return;
		
		var templateProvider = this.TemplateProvider ?? throw new ArgumentNullException(
			nameof(this.TemplateProvider),
			"Set TemplateProvider first.");
		
		try
		{
			templateProvider.CleanupTemplate(template);
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message);
		}
	}
	
	public CancellationTokenQueue.CancelMode CancelMode
	{
		get => this.cancelTokenQueue.Mode;
		set => this.cancelTokenQueue.Mode = value;
	}

	private async Task UpdatePreviewAndStatusAsync()
	{
		this.SetUpdateStatus();
		// Each update receives the previous update's task, so results are applied in start order.
		// The status is removed only if lastTask is complete, that is, when no newer update has
		// started since. For example, after two quick selections the first call's
		// TryRemoveUpdateStatus leaves the wait cursor until the second update finishes.
		this.lastTask = this.UpdatePreviewAsync(this.lastTask);
		await this.lastTask;
		this.TryRemoveUpdateStatus();
	}
	
	private async Task UpdatePreviewAsync(Task? taskToWait)
	{
		// The token stays registered until this update ends, so CancelAll during disposal can
		// cancel it.
		var cts = this.cancelTokenQueue.Add();

		// ImageKey holds the full path. With no selection the path is null, which yields a null
		// result and clears the preview.
		var testImagePath = this.photosListView.SelectedIndices.Count > 0
			? photosListView.SelectedItems[0].ImageKey
			: null;

		ProcessingResult? result = null;
		Exception? exception = null;

		var token = cts.Token;

		try
		{
			// Generation starts before the previous update is awaited, so the two can overlap. An
			// error is kept and later shown as the status message.
			result = await this.GeneratePreviewAsync(testImagePath, token);
		}
		catch (Exception ex)
		{
			exception = ex;
		}
		
		// Waiting for the previous update, with its failures ignored, keeps an older result from
		// overwriting a newer one.
		if (taskToWait != null)
		{
			try
			{
				await taskToWait;
			}
			catch
			{
			}
		}

		// A cancelled update leaves the preview and message unchanged.
		if (!token.IsCancellationRequested)
		{
			this.UpdatePreviewUI(result, exception);
		}
		
		this.cancelTokenQueue.Remove(cts);
	}

	private async Task<ProcessingResult?> GeneratePreviewAsync(string? testImagePath, CancellationToken token)
	{
		// Returns null for a blank path or when template creation is cancelled.
		if (string.IsNullOrWhiteSpace(testImagePath))
			return null;

		TemplateInfo? template = null;

		try
		{
			template = await Task.Run(this.CreateTemplate, token);
		}
		catch (OperationCanceledException)
		{
			return null;
		}

		try
		{
			return await CustomTemplateCreator.GeneratePreviewAsync(
				templateDoc: template,
				this.detectorVersionProvider,
				testImageName: testImagePath,
				this.localProcessing,
				token);
		}
		finally
		{
			// The template is always handed back for cleanup; any cleanup failure is swallowed so
			// it cannot replace the preview result.
			try
			{
				if (template != null)
				{
					this.CleanupTemplate(template);
				}
			}
			catch
			{
			}
		}
	}

	private void UpdatePreviewUI(ProcessingResult? result, Exception? error)
	{
		// An error or an unsuccessful result clears the image and sets the message. On success,
		// the result file is loaded and then deleted, and the message stays empty. No result
		// clears both.
		this.lastProcessingResultMessage = string.Empty;

		if (error != null)
		{
			this.SetPreviewImage(image: null);
			this.lastProcessingResultMessage = error.Message;
		}
		else if (result != null)
		{
			if (result.Success)
			{
				this.SetPreviewImage(result.ResultPath);
				FilesystemUtils.DeleteFile(result.ResultPath);
			}
			else
			{
				this.SetPreviewImage(image: null);
				this.lastProcessingResultMessage = result.ErrorMessage;
			}
		}
		else
		{
			this.SetPreviewImage(image: null);
		}
	}
	
	#endregion

	#region Статус
	
	private void SetUpdateStatus()
	{
		// The loading text appears only when ShowLoadingMessage is on; the wait cursor is always
		// set.
		if (this.ShowLoadingMessage)
			this.customImageView.ImageBox.Text = StringResources.CustomUIPreviewControlUpdatePreviewProcessingText;

		this.customImageView.ImageBox.Cursor = Cursors.WaitCursor;			
	}

	private void TryRemoveUpdateStatus()
	{
		if (this.lastTask.IsCompleted)
		{
			if (this.ShowLoadingMessage)
			{
				// Shows the final result or error message, which is empty after a successful
				// preview.
				this.customImageView.ImageBox.Text = this.lastProcessingResultMessage;
			}

			this.customImageView.ImageBox.Cursor = Cursors.Arrow;
		}			
	}
	
	#endregion

	
	private bool disposed;
	protected override void Dispose(bool disposing)
	{
		// The flag makes repeated Dispose calls do nothing.
		if (this.disposed)
			return;
		
		if (disposing)
		{
			// Pending updates are cancelled before processing and the queue are disposed, so late
			// updates skip the UI. The handlers are then detached and the shown image is disposed.
			this.cancelTokenQueue.CancelAll();
			this.localProcessing?.Dispose();
			this.cancelTokenQueue.Dispose();
			
			this.Images.CollectionChanged -= this.Images_CollectionChanged;
            if (this._templateProvider != null)
            {
                this._templateProvider.PreviewNeeded -= this._templateProvider_PreviewNeeded;
            }

            ImageUtils.DisposeImage(this.customImageView.ImageBox.Image);
			this.components?.Dispose();
		}
		
		base.Dispose(disposing);

		this.disposed = true;
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.customImageView = new CustomImageView();
		this.photosListView = new ListView();
		this.photosImageList = new ImageList(this.components);
		this.SuspendLayout();
		// 
		// customImageView
		// 
		this.customImageView.Dock = DockStyle.Fill;
		this.customImageView.FitButtonText = "Вписать";
		this.customImageView.FixZoomMode = false;
		this.customImageView.Location = new Point(0, 0);
		this.customImageView.Name = "customImageView";
		this.customImageView.PhoneButtonText = "Телефон";
		this.customImageView.PhoneButtonTooltipText = "Размер как на экране телефона";
		this.customImageView.ShowPhoneButton = true;
		this.customImageView.Size = new Size(480, 419);
		this.customImageView.TabIndex = 4;
		// 
		// photosListView
		// 
		this.photosListView.Dock = DockStyle.Right;
		this.photosListView.HideSelection = false;
		this.photosListView.LargeImageList = this.photosImageList;
		this.photosListView.Location = new Point(480, 0);
		this.photosListView.MultiSelect = false;
		this.photosListView.Name = "photosListView";
		this.photosListView.ShowGroups = false;
		this.photosListView.Size = new Size(180, 419);
		this.photosListView.TabIndex = 5;
		this.photosListView.UseCompatibleStateImageBehavior = false;
		this.photosListView.SelectedIndexChanged += this.photosListView_SelectedIndexChanged;
		// 
		// photosImageList
		// 
		this.photosImageList.ColorDepth = ColorDepth.Depth24Bit;
		this.photosImageList.ImageSize = new Size(128, 128);
		this.photosImageList.TransparentColor = Color.Transparent;
		// 
		// PreviewControl
		// 
		this.AutoScaleDimensions = new SizeF(6F, 13F);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.Controls.Add(this.customImageView);
		this.Controls.Add(this.photosListView);
		this.Name = "PreviewControl";
		this.Size = new Size(660, 419);
		this.ResumeLayout(false);
	}
}
