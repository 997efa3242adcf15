/*
 * Exposes the main form as a provider of dialogs, message boxes, file and folder selection,
 * Explorer navigation and per-frame template data. Dialog members pass every argument straight to
 * userInteractionProvider, and the owner window comes from MessagesOwner. Template image layers,
 * gradient maps and the gradient-map support flag are each fetched from Tool using the orientation
 * selected at call time and CurrentFrameIndex.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Net.Security;
using System.Windows.Forms;
using static PhotoTestTool2.CustomUI.PreviewControl;
using PhotoTestTool2.Core;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.UpdateChecker;
using SysLib;
using SystemDialogs;
using IOLib;
using PhotoTestTool2.CustomUI;
using System.Linq.Expressions;
using static System.Windows.Forms.AxHost;
using System.ComponentModel.Design;
using GraphicsPath = System.Drawing.Drawing2D.GraphicsPath;


namespace PhotoTestTool2
{
   public sealed partial class frmMain : CoreUI.GoogleAnalytics.GATrackedForm, IParentWindowProviderWinForms, IErrorCollector, SystemDialogs.IUserInteractionProvider,
      IMessageBoxProvider, IFileSelectionService, IShowInExplorer, IUpdaterUiProvider, PreviewControl.IImageProvider, IItemsProvider<TemplateImageLayerInfo>,
      IItemsProviderEx<GradientMap>
   {
      IEnumerable<TemplateImageLayerInfo> IItemsProvider<TemplateImageLayerInfo>.GetItems()
      {
         // Not cached: each call queries Tool again, so a changed orientation or frame shows up on
         // the next enumeration.
         return Tool.GetTemplateImageLayers(getSelectedOrientation(), CurrentFrameIndex);
      }

      IWin32Window? IParentWindowProviderWinForms.CurrentWindow => MessagesOwner;
      /// <summary>
      /// Callers that omit arguments get the defaults declared here, and every argument is
      /// forwarded unchanged.
      /// </summary>
      public UserResponse Show(string text, string? caption = null, UserResponseOption buttons = UserResponseOption.Ok, MessageType icon = MessageType.NoStyle, MessageDefaultButton defaultButton = MessageDefaultButton.Defualt, string? helpFilePath = null) => userInteractionProvider.Show(text, caption, buttons, icon, defaultButton, helpFilePath);
      public string[] SelectFileToRead(SelectFileToReadOptions? options = null) => userInteractionProvider.SelectFileToRead(options);
      public string? SelectFileToWrite(SelectFileToWriteOptions? options = null) => userInteractionProvider.SelectFileToWrite(options);
      public string[]? SelectFolder(SelectFolderOptions? options = null) => userInteractionProvider.SelectFolder(options);
      public void ShowInExplorer(string path, bool openTarget) => userInteractionProvider.ShowInExplorer(path, openTarget);

      IEnumerable<GradientMap> IItemsProvider<GradientMap>.GetItems()
      {
         return Tool.GetGradientMapItems(getSelectedOrientation(), CurrentFrameIndex);
      }

      /// <summary>
      /// Uses the same orientation and frame as the gradient-map items, so if the selection does
      /// not change between reads, the flag and the list describe the same frame.
      /// </summary>
      bool IItemsProviderEx<GradientMap>.Supported => Tool.IsGradientMapPsdSupported(getSelectedOrientation(), CurrentFrameIndex);
   }
}
