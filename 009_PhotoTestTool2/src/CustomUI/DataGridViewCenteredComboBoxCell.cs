/*
 * Draws a DataGridView combo-box cell whose text box and drop-down button sit vertically centered
 * in the cell, using the visual-style ComboBoxRenderer. When visual styles are unsupported, it
 * falls back to the stock painting and click handling. When editing starts, the hosted ComboBox is
 * recentered over the cell's content bounds, and for drop-down-list style the cell's drop-down
 * width grows to fit its longest item. A click inside the editing combo box of the current cell
 * starts editing and opens the list.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace PhotoTestTool2.CustomUI;

class DataGridViewCenteredComboBoxCell : DataGridViewComboBoxCell
{
	protected override void Paint(Graphics graphics,
	                              Rectangle clipBounds,
	                              Rectangle cellBounds,
	                              int rowIndex,
	                              DataGridViewElementStates elementState,
	                              object value,
	                              object formattedValue,
	                              string errorText,
	                              DataGridViewCellStyle cellStyle,
	                              DataGridViewAdvancedBorderStyle advancedBorderStyle,
	                              DataGridViewPaintParts paintParts)
	{
		// Without visual styles the renderer cannot draw, so the base cell paints everything.
		if (!ComboBoxRenderer.IsSupported)
		{
			base.Paint(graphics,
			           clipBounds,
			           cellBounds,
			           rowIndex,
			           elementState,
			           value,
			           formattedValue,
			           errorText,
			           cellStyle,
			           advancedBorderStyle,
			           paintParts);

			return;
		}

		using (Brush cellBackground = new SolidBrush(cellStyle.BackColor))
		{
			// The background is filled only when the grid asks for it; this path draws no borders,
			// selection or error icon.
			if (paintParts.HasFlag(DataGridViewPaintParts.Background))
			{
				graphics.FillRectangle(cellBackground,
				                       cellBounds);
			}

			if (paintParts.HasFlag(DataGridViewPaintParts.ContentForeground))
			{
				// The button takes the system scroll-bar arrow size, so it follows the user's
				// display metrics.
				Size dropdownDimensions = new(
					SystemInformation.HorizontalScrollBarArrowWidth,
					SystemInformation.VerticalScrollBarArrowHeight);

				int marginLeft = 1;
				int marginRight = 2;

				// draw dropdown button
				Rectangle buttonBounds = new(
					cellBounds.X + cellBounds.Width - dropdownDimensions.Width - marginLeft,
					cellBounds.Y + marginLeft,
					dropdownDimensions.Width,
					dropdownDimensions.Height);

				// Centers the button vertically: with a 40-pixel cell and a 17-pixel arrow it
				// moves down 20 - 8 = 12, ending 13 below the cell top once the 1-pixel margin is
				// added.
				buttonBounds.Y += (cellBounds.Height / 2) - (dropdownDimensions.Height / 2);

				// draw textbox
				Rectangle textBoxBounds = cellBounds;

				// The text box is two pixels taller than the button and spans the full cell width,
				// so the button, drawn afterwards, sits over its right end.
				textBoxBounds.Height = dropdownDimensions.Height + marginRight;
				textBoxBounds.Y += (cellBounds.Height / 2) - (dropdownDimensions.Height / 2);

				ComboBoxState comboBoxState = ReadOnly
					? ComboBoxState.Disabled
					: ComboBoxState.Normal;

				ComboBoxRenderer.DrawTextBox(graphics,
				                             textBoxBounds,
				                             formattedValue.ToString(),
				                             cellStyle.Font,
				                             comboBoxState);

				ComboBoxRenderer.DrawDropDownButton(graphics,
				                                    buttonBounds,
				                                    comboBoxState);
			}
		}
	}

	public override void InitializeEditingControl(int rowIndex,
	                                              object initialFormattedValue,
	                                              DataGridViewCellStyle dataGridViewCellStyle)
	{
		base.InitializeEditingControl(rowIndex,
		                              initialFormattedValue,
		                              dataGridViewCellStyle);

		if (DataGridView?.EditingControl is ComboBox comboBox)
		{
			AdjustDropdownWidth(comboBox);
		}
	}

	public override void PositionEditingControl(bool setLocation,
	                                            bool setSize,
	                                            Rectangle cellBounds,
	                                            Rectangle cellClip,
	                                            DataGridViewCellStyle cellStyle,
	                                            bool singleVerticalBorderAdded,
	                                            bool singleHorizontalBorderAdded,
	                                            bool isFirstDisplayedColumn,
	                                            bool isFirstDisplayedRow)
	{
		base.PositionEditingControl(setLocation,
		                            setSize,
		                            cellBounds,
		                            cellClip,
		                            cellStyle,
		                            singleVerticalBorderAdded,
		                            singleHorizontalBorderAdded,
		                            isFirstDisplayedColumn,
		                            isFirstDisplayedRow);

		if (DataGridView?.EditingControl != null)
		{
			// Replaces the Top set by base positioning so the editor is centered on the content
			// bounds, lining up with the painted box.
			DataGridView.EditingControl.Top = ContentBounds.Top + (ContentBounds.Height / 2) - (DataGridView.EditingControl.Height / 2);
		}
	}

	protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
	{
		if (!ComboBoxRenderer.IsSupported)
		{
			base.OnMouseClick(e);
			return;
		}

		if (DataGridView is null)
		{
			return;
		}

		if (ReadOnly)
		{
			return;
		}

		ComboBox? comboBox = DataGridView.EditingControl as ComboBox;

		if (comboBox is null)
		{
			return;
		}

		Point currentCellAddress = DataGridView.CurrentCellAddress;
		
		// Only the current cell owns the editing control, so clicks on other cells do nothing
		// here.
		if (currentCellAddress.X == e.ColumnIndex && currentCellAddress.Y == e.RowIndex)
		{
			Rectangle r = comboBox.DisplayRectangle;
			// The hit area is the combo box's display size placed at its Location, tested against
			// the click point.
			r.Location = comboBox.Location;
			
			// The list opens only if BeginEdit succeeds; true asks for all text to be selected.
			if (r.Contains(e.Location) && DataGridView.BeginEdit(true))
			{
				comboBox.DroppedDown = true;
			}
		}
	}

	private void AdjustDropdownWidth(ComboBox comboBox)
	{
		// Other styles keep their existing drop-down width.
		if (comboBox.DropDownStyle != ComboBoxStyle.DropDownList)
		{
			return;
		}

		// get size based on text + scrollbar
		int scrollBarWidth = Items.Count > MaxDropDownItems
			                     ? SystemInformation.VerticalScrollBarWidth
			                     : 0;

		// Appending the current DropDownWidth means the width never shrinks, and an empty Items
		// list yields that width instead of throwing.
		int maxWidth = Items.Cast<object>()
		                    .Select(item => comboBox.GetItemText(item))
		                    .Select(txt => TextRenderer.MeasureText(txt, comboBox.Font))
		                    .Select(dim => dim.Width)
		                    .Select(w => w + scrollBarWidth)
		                    .Append(comboBox.DropDownWidth)
		                    .Max();

		DropDownWidth = maxWidth;
	}
}
