/*
 * Lists gradient maps in a drop-down and draws each row as a preview area as wide as the control,
 * a support mark the size of the row height, and the layer name. Each entry is a
 * GradientMapComboBoxItem whose preview state and cloned bitmap are set from outside through its
 * Set methods. While the drop-down is open, the native list window handle is kept so that
 * UpdateRegion can repaint a single changed row straight into the list; closing the drop-down
 * clears the handle. The items own their preview bitmaps, and the control disposes them when it is
 * disposed.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.Controls;
using PhotoTestTool2.Properties;
using PhotoTestTool2.TemplateExport;
using PhotoTestTool2.CustomUI.GradientColorEditorHelper;

namespace PhotoTestTool2.CustomUI
{
	/// <summary>
	/// 渐变映射下拉框
	/// </summary>
	public class GradientMapComboBox : ComboBox
	{
		/// <summary>
		/// One list entry: the gradient map plus its preview state, which starts at the enum
		/// default and is moved by the Set methods; the item owns Bitmap.
		/// </summary>
		public class GradientMapComboBoxItem : IDisposable
		{
			public Image? Bitmap { get; private set; }
			public GradientMap GradientMap { get; }

			public PreviewState State { get; private set; }

			public GradientMapComboBoxItem(GradientMap gradientMap)
			{
				GradientMap = gradientMap;
			}

			public void SetPreviewGenerating()
			{
				State = PreviewState.Generating;
			}

			public void SetGradient(Image gradient)
			{
				// Stores a clone, so the caller keeps ownership of the image it passed in.
				Bitmap = (Image)gradient.Clone();
				State = PreviewState.Available;
			}

			public void SetPreviewGeneratingError()
			{
				State = PreviewState.Error;
			}

			public void SetPreviewNotApplicable()
			{
				State = PreviewState.NotApplicable;
			}

			#region Label

			/// <summary>
			/// Bound through DisplayMember, so the ComboBox text shows the layer name.
			/// </summary>
			public string Label => GradientMap.LayerName;

			#endregion
			#region Dispose

			private bool isDisposed;

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			protected virtual void Dispose(bool disposing)
			{
				// Guard so repeated Dispose calls do nothing.
				if (isDisposed) return;

				if (disposing)
				{
					Bitmap?.Dispose();
				}

				isDisposed = true;
			}

			#endregion
		}

		#region (独占)下拉窗

		/// <summary>
		/// Native list window of the open drop-down; it is null outside the DropDown to
		/// DropDownClosed span, and UpdateRegion then skips direct drawing.
		/// </summary>
		private HWND hwndCbList;
		/// <summary>
		/// Pixel inset so the prohibition frame and cross stay inside the preview area.
		/// </summary>
		private const int Border = 2;

		public GradientMapComboBox()
		{
			SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			// These names must match the item properties GradientMap and Label.
			ValueMember = "GradientMap";
			DisplayMember = "Label";
			DropDown += GradientMapComboBox_DropDown;
			DropDownClosed += OnDropDownClosed;
			DrawItem += GradientMapComboBox_DrawItem;
		}

		private void GradientMapComboBox_DropDown(object sender, EventArgs e)
		{
			hwndCbList = GetComboBoxListHwnd(this);
		}

		private void OnDropDownClosed(object sender, EventArgs e)
		{
			hwndCbList = HWND.Null;
		}

        public void ClearSelection()
        {
            SelectedIndex = -1;
        }

        /// <summary>
        /// 选中项（不包括“无”的选项）
        /// </summary>
        public GradientMap? SelectedGradientMap
		{
			get
			{
				// Null when nothing is selected or when the selected entry is not a
				// GradientMapComboBoxItem, such as a "none" entry.
				if (SelectedIndex != -1 && SelectedItem is GradientMapComboBoxItem gradientMapComboBoxItem)
				{
					return gradientMapComboBoxItem.GradientMap;
				}

				return null;
			}
		}

		private void GradientMapComboBox_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (DesignMode) return;

			Graphics graphics = e.Graphics;
			Rectangle vBounds = e.Bounds;
			e.DrawBackground();

			if (e.Index >= 0 && e.Index < Items.Count)
			{
				if (Items[e.Index] is not GradientMapComboBoxItem cbItem) return;

				// The edit portion shows only the label over BackColor, without a preview or mark.
				if (e.State.HasFlag(DrawItemState.ComboBoxEdit))
				{
					using SolidBrush backgroundBrush = new(BackColor);
					using SolidBrush textBrush = new(ForeColor);
					e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
					e.Graphics.DrawString(cbItem.Label, Font, textBrush, e.Bounds);
					return;
				}

				if (e.State.HasFlag(DrawItemState.Focus) || e.State.HasFlag(DrawItemState.Selected) || e.State.HasFlag(DrawItemState.HotLight))
				{
					//白烟
					e.Graphics.FillRectangle(Brushes.WhiteSmoke, e.Bounds);
				}

				StringFormat format = new()
				{
					LineAlignment = StringAlignment.Center,
					Alignment = StringAlignment.Near
				};

				var support = cbItem.GradientMap.IsFullSupportedGradient();

				// The preview takes the control's own Width from the row's left edge, so the extra
				// drop-down width holds the mark and the text; for example, with Width 150 and a
				// row height of 20 the preview covers x 0 to 150, the mark 150 to 170, and the
				// text starts at 170.
				Rectangle swatchBounds = new(vBounds.Location, new Size(Width, vBounds.Height));
				//绘制预览
				using (SolidBrush forceBrush = new(ForeColor))
				{
					switch (cbItem.State)
					{
						case PreviewState.Available:
						{
							if (cbItem.Bitmap != null)
							{
								graphics.DrawImage(cbItem.Bitmap, swatchBounds);
							}

							break;
						}
						case PreviewState.Generating:
						{
							e.Graphics.DrawString(StringResources.GradientColorEditorPSDGradientPreviewGenerating, Font, forceBrush, swatchBounds, format);
							break;
						}
						case PreviewState.Error:
						{
							e.Graphics.DrawString(StringResources.GradientColorEditorPreviewError, Font, forceBrush, swatchBounds, format);
							break;
						}
						case PreviewState.NotApplicable:
						{
							//禁止的标志
							var prohibition = Pens.Red;
							graphics.DrawRectangle(prohibition, swatchBounds.Location.X, swatchBounds.Location.Y, swatchBounds.Width - Border, swatchBounds.Height - Border);
							graphics.DrawLine(prohibition, swatchBounds.Left, swatchBounds.Top, swatchBounds.Right - Border, swatchBounds.Bottom - Border);
							graphics.DrawLine(prohibition, swatchBounds.Left, swatchBounds.Bottom - Border, swatchBounds.Right - Border, swatchBounds.Top);
							break;
						}
						// A new PreviewState value without a case here throws while painting.
						default:
							throw new ArgumentException("State");
					}
				}

				Rectangle imgBounds = new(vBounds.Location.X + Width, vBounds.Location.Y, vBounds.Height, vBounds.Height);

				//绘制渐变模式支持标记
				Bitmap gradientStyleMark = support.Item1 switch
				{
					GradientSupport.Unsupported => Resource.unsupported,
					GradientSupport.Partial => Resource.partiallysupport,
					GradientSupport.Full => Resource.fullsupport,
					_ => throw new ArgumentOutOfRangeException(),
				};
				e.Graphics.DrawImage(gradientStyleMark, imgBounds);

				//绘制名称
				Rectangle textBounds = new(vBounds.Location.X + Width + vBounds.Height, vBounds.Location.Y, vBounds.Width - Width - vBounds.Height, vBounds.Height);
				// Unsupported gradients have their names drawn in gray text.
				using (SolidBrush foreBrush = new(support.Item1 == GradientSupport.Unsupported ? SystemColors.GrayText : ForeColor))
				{
					e.Graphics.DrawString(cbItem.Label, Font, foreBrush, textBounds, format);
				}

				if (e.State.HasFlag(DrawItemState.Selected))
				{
					using Pen forePen = new(Color.Red, 1)
					{
						DashStyle = System.Drawing.Drawing2D.DashStyle.Dot
					};
					// Width and height minus 1 keep the dotted right and bottom edges inside the
					// row.
					e.Graphics.DrawRectangle(forePen, e.Bounds.X, e.Bounds.Y, e.Bounds.Width - 1, e.Bounds.Height - 1);
				}
			}
		}

		/// <summary>
		/// Call after an item's preview changes. The selected item is repainted through Invalidate;
		/// the other rows are drawn directly only while the list is open.
		/// </summary>
		public void UpdateRegion(int index)
		{
			//当选中项发生更新
			if (SelectedIndex == index)
			{
				Invalidate();
			}

			//处理不可见项
			if (hwndCbList.IsNull) return;
			Rectangle rect = new();
			var positionIndex = GetTopVisibleItemIndex(this);
			// Row offset from the first visible row; for example, top index 3 and index 5 give y =
			// 2 × ItemHeight, and rows above the top give a negative value and are skipped.
			var value = index - positionIndex;
			if (value >= 0)
			{
				using var g = Graphics.FromHwnd(hwndCbList);
				rect.Offset(0, ItemHeight * value);
				rect.Size = new Size(Width, ItemHeight);

				// DrawItemState.Default draws the row without selection or hover highlighting.
				OnDrawItem(new DrawItemEventArgs(g, DefaultFont, rect, index, DrawItemState.Default));
			}
		}

		#endregion

		#region 下拉列表配置

		public void FitGradientMapPreviewWidth()
		{
			var needScroll = Items.Count >= MaxDropDownItems;
			// Widest label, plus the scrollbar width once the count reaches MaxDropDownItems;
			// DefaultIfEmpty makes this 0 for an empty list. Cast requires every entry to be a
			// GradientMapComboBoxItem.
			var width = Items.Cast<GradientMapComboBoxItem>().Select(cbItem => TextRenderer.MeasureText(cbItem.Label, Font).Width + (needScroll ? SystemInformation.VerticalScrollBarWidth : 0)).DefaultIfEmpty().Max();
			// For example, Width 150, a 20-pixel mark and a 97-pixel label give a drop-down width
			// of 267.
			DropDownWidth = Width + Resource.partiallysupport.Width + width;
		}

		#endregion

		#region 检索

		public GradientMapComboBoxItem? GetItem(GradientMap gradientMap)
		{
			// Returns the first item whose GradientMap compares equal with ==, or null.
			return Items.OfType<GradientMapComboBoxItem>().FirstOrDefault(x => x.GradientMap == gradientMap);
		}

		public int IndexOf(GradientMap gradientMap)
		{
			var item = GetItem(gradientMap);
			// Returns -1 when the map is not listed, the same convention as ComboBox.
			return item == null ? -1 : Items.IndexOf(item);
		}

		#endregion

		#region Dispose

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Item bitmaps are disposed before base disposal; the items stay in Items.
				foreach (var item in Items)
				{
					if (item is GradientMapComboBoxItem gradientMapComboBoxItem)
					{
						gradientMapComboBoxItem.Dispose();
					}
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region 静态方法

		/// <summary>
		/// 通过ComboBox获取列表的HWND
		/// </summary>
		/// <param name="ctl">ComboBox实例</param>
		private static unsafe HWND GetComboBoxListHwnd(ComboBox ctl)
		{

			COMBOBOXINFO info = new();
			// GetComboBoxInfo requires cbSize to be set before the call.
			info.cbSize = (uint)Marshal.SizeOf(info);

			PInvoke.GetComboBoxInfo((HWND)ctl.Handle, ref info);

			return info.hwndList;
		}

		/// <summary>
		/// 通过ComboBox获取列表的Top Item
		/// </summary>
		/// <remarks>Win32 API</remarks>
		/// <remarks> http://msdn.microsoft.com/en-us/library/bb775808(v=vs.85).aspx </remarks>
		/// <returns>positon</returns>
		private static unsafe int GetTopVisibleItemIndex(ComboBox comboBox)
		{
			// CB_GETTOPINDEX asks the ComboBox for the index of the first visible item in the list.
			return (int)PInvoke.SendMessage((HWND)comboBox.Handle, PInvoke.CB_GETTOPINDEX, 0, 0).Value;
		}

		#endregion
	}
}
