/*
 * Shows a color as the background of a small clickable swatch and uses that background as its
 * value. Clicking the swatch, or pressing Enter while it has focus, opens a color picker dialog.
 * When the dialog returns OK, the chosen color becomes the new value. The Value setter keeps
 * BackColor and the dialog's color in step and raises PropertyChanged for data binding. Live
 * preview changes in the dialog are passed on through PreviewColorChanged without touching Value,
 * and disabling the control blocks the dialog and swaps the hand cursor for a No cursor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ControlLibrary.Properties;
using Cyotek.Windows.Forms;

namespace ControlLibrary
{
    [DefaultBindingProperty("Value")]
    public class ColorSelector : UserControl, INotifyPropertyChanged
    {
        #region Fields

        /// <summary>
        /// Created once in the constructor and reused for every opening, so it starts from the
        /// color last set through Value; it is disposed together with the control.
        /// </summary>
        private readonly ColorPickerDialog colorDialog;

        private IContainer components;

        #endregion

        #region Events

        public event EventHandler<PreviewColorChangedEventArgs>? PreviewColorChanged;

        #endregion

        #region Constructors

        public ColorSelector()
        {
            this.InitializeComponent();

            this.colorDialog = new ColorPickerDialog();
            this.colorDialog.ShowAlphaChannel = false;
            // Passing preview changes on lets a host show a tentative color while the dialog is
            // still open, before the user confirms or cancels.
            this.colorDialog.PreviewColorChanged += this.ColorDialog_PreviewColorChanged;
            ((Control)this.colorDialog).Text = Resources.Color;
        }

        #endregion

        #region Event Handling

        private void ColorDialog_PreviewColorChanged(object? sender, EventArgs e)
        {
            this.PreviewColorChanged?.Invoke(this, new PreviewColorChangedEventArgs(this.colorDialog.Color));
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler? PropertyChanged;

        #endregion

        #region Methods

        private void OpenDialog()
        {
            // Click and Enter both lead here, so this one check stops a disabled control from
            // opening the dialog either way.
            if (!this.Enabled)
            {
                return;
            }

            Color originalColor = this.Value;
            DialogResult result = ((Form)this.colorDialog).ShowDialog(this);
            // Any result other than OK, such as Cancel, assigns the color held before opening.
            // That color still equals BackColor, so the setter's guard skips it and no
            // PropertyChanged is raised.
            this.Value = result == DialogResult.OK ? this.colorDialog.Color : originalColor;
        }

        #endregion

        #region Event Handlers

        private void ColorSelector_Click(object sender, EventArgs e)
        {
            this.OpenDialog();
        }

        #endregion

        #region Properties

        [Browsable(true)]
        [Bindable(true)]
        public Color Value
        {
            get => this.BackColor;
            set
            {
                // The equality check stops a repeated assignment of the same color from raising
                // PropertyChanged and updating bindings for nothing.
                if (this.BackColor != value)
                {
                    this.BackColor = value;
                    this.colorDialog.Color = value;
                    this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.Value)));
                }
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            this.Cursor = this.Enabled ? Cursors.Hand : Cursors.No;
        }
        #endregion

        #region Classes

        public class PreviewColorChangedEventArgs : EventArgs
        {
            #region Constructors

            public PreviewColorChangedEventArgs(Color color)
            {
                this.Color = color;
            }

            #endregion

            #region Properties

            public Color Color { get; set; }

            #endregion
        }

        #endregion

        private void ColorSelector_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                OpenDialog();
            }
        }

        private void ColorSelector_GotFocus(object sender, EventArgs e)
        {
            BorderStyle = BorderStyle.Fixed3D;
        }

        private void ColorSelector_LostFocus(object sender, EventArgs e)
        {
            BorderStyle = BorderStyle.FixedSingle;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.colorDialog.Dispose();
            }

            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Cursor = Cursors.Hand;
            this.Name = "ColorSelector";
            this.Size = new Size(76, 19);
            this.Click += new EventHandler(this.ColorSelector_Click);
            this.KeyDown += new KeyEventHandler(this.ColorSelector_KeyDown);
            this.GotFocus += new EventHandler(this.ColorSelector_GotFocus);
            this.LostFocus += new EventHandler(this.ColorSelector_LostFocus);
            this.ResumeLayout(false);
        }
    }
}
