/*
 * A TrackBar that moves the thumb straight to the mouse position instead of stepping toward it. On
 * a left button press outside the thumb, and on every mouse move with the left button held,
 * SetPosOnClick reads the native channel and thumb rectangles. It then maps the mouse x coordinate
 * to a value and sends that value with TBM_SETPOS. LargeChange and SmallChange are shadowed and
 * only stored here. WndProc copies them to the base control on each key press and resets the base
 * values to 1 on each key release.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ControlLibrary
{
    /// <summary>
    /// eine neue Steuerelement-Klasse für Schieberegler.
    /// </summary>
    public class CustomTrackBarControl : TrackBar
    {
        /// <summary>
        /// Trackbar messages are offsets from WM_USER (0x0400); these two fill a RECT, passed by
        /// reference, with the thumb and channel bounds in client coordinates.
        /// </summary>
        private const uint TBM_GETTHUMBRECT = (0x0400 + 25);
        private const uint TBM_GETCHANNELRECT = (0x0400 + 26);
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;
        private const int WM_LBUTTONDOWN = 513;
        /// <summary>
        /// TBM_SETPOS is WM_USER + 5; SetPosOnClick passes 1 as wParam so the control redraws at
        /// the new position.
        /// </summary>
        private const int TBM_SETPOS = 0x0405;

        /// <summary>
        /// Gibt die Position des Schiebers als Rückgabewert zurück.
        /// </summary>
        private static RECT GetThumbRect(TrackBar trackBar)
        {
            var rect = new RECT();

            NativeMethods.SendMessage(trackBar.Handle, TBM_GETTHUMBRECT, IntPtr.Zero, ref rect);

            return rect;
        }

        private static RECT GetChannellRect(TrackBar trackBar)
        {
            var rect = new RECT();

            NativeMethods.SendMessage(trackBar.Handle, TBM_GETCHANNELRECT, IntPtr.Zero, ref rect);

            return rect;
        }

        /// <summary>
        /// These helpers split packed message parameters into words. The signed forms go through
        /// short so the result sign-extends: a low word of 0xFFFF gives -1 rather than 65535, which
        /// matters for coordinates left of or above the control.
        /// </summary>
        protected static int HIWORD(int n) => (n >> 16) & 0xffff;
        protected static int HIDWORD(long n) => (int)((n >> 32) & 0xffffffff);
        protected static int LOWORD(int n) => n & 0xffff;
        protected static int LODWORD(long n) => (int)(n & 0xffffffff);
        /// <summary>
        /// The IntPtr overloads cut the value to 32 bits first, which keeps the packed low and high
        /// words intact.
        /// </summary>
        protected static int SignedHIWORD(IntPtr n) => SignedHIWORD((int)(long)n);
        protected static int SignedLOWORD(IntPtr n) => SignedLOWORD((int)(long)n);
        protected static int SignedHIWORD(int n) => (short)(((n >> 16) & 0xffff));
        protected static int SignedLOWORD(int n) => (short)(n & 0xFFFF);

        #region Constructors
        public CustomTrackBarControl()
        {
            InitializeComponent();
            // This sets the shadowed fields, not the base control; the base receives them only on
            // the next key press in WndProc.
            LargeChange = SmallChange = 1;
        }
        #endregion

        #region Methods
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // SetPosOnClick ignores moves without the left button, so this repositions only while
            // dragging and keeps the thumb under the pointer.
            this.SetPosOnClick(e);
            base.OnMouseMove(e);
        }
        #endregion

        protected override void OnValueChanged(EventArgs e)
        {
            base.OnValueChanged(e);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                    {
                        // Copying the stored steps just before the base handles the key lets arrow
                        // and page keys move by the configured amounts.
                        base.LargeChange = this.LargeChange;
                        base.SmallChange = this.SmallChange;
                        break;
                    }
                case WM_KEYUP:
                    {
                        base.LargeChange = 1;   // sonst wird durch Doppelklick von (+)10 auf (+)1 also 12 statt 11 gesetzt
                        base.SmallChange = 1;
                        break;
                    }
                case WM_LBUTTONDOWN:    //  "Klick"-Positionierung des Sliders:
                    // The lParam of WM_LBUTTONDOWN packs the client x in the low word and y in the
                    // high word; the signed helpers keep negative coordinates negative.
                    Rectangle thumbRect = (Rectangle)GetThumbRect(this);
                    int mouseX = CustomTrackBarControl.SignedLOWORD(m.LParam);
                    int mouseY = CustomTrackBarControl.SignedHIWORD(m.LParam);
                    Point mousePoint = new Point(mouseX, mouseY);

                    if (!thumbRect.Contains(mousePoint)) // in Nachbarschaft klicken?
                    {
                        // A press on the thumb itself is left alone so the base control's normal
                        // drag starts; in both cases the message still reaches base.WndProc below.
                        SetPosOnClick(new MouseEventArgs(MouseButtons.Left, 1, mouseX, mouseY, 0)); // ja -> Slider direkt dorthin bewegen.
                    }
                    break;
            }

            base.WndProc(ref m);
        }
        /// <summary>
        /// Legt die Schiebereglerposition fest, wenn der Benutzer auf das Steuerelement klickt.
        /// </summary>
        /// <param name="e">
        /// eine <see cref="T:System.Windows.Forms.MouseEventArgs"/>, die das Ereignis enthält.
        /// Zu den Daten zählen Schaltflächenstatus, die Anzahl der Klicks der Maus und die x- und y-Mauskoordinaten.
        /// </param>
        private void SetPosOnClick(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                RECT channelRect = GetChannellRect(this);
                RECT thumbrect = GetThumbRect(this);

                channelRect.Top += (thumbrect.Height - channelRect.Height) / 2;
                channelRect.Bottom += (thumbrect.Height - channelRect.Height) / 2;

                // Only x is used. The left edge of the thumb can travel the channel width less one
                // thumb width, and that span is scaled onto Maximum minus Minimum.
                int valueRange = Maximum - Minimum;
                int coorRange = channelRect.Width - thumbrect.Width;

                int thumbOffset = e.X - channelRect.Left - thumbrect.Width / 2;
                // Adding 0.5 before truncating rounds to the nearest value. Example: channel Left
                // 8, Width 208, thumb Width 8, range 0 to 100: x = 112 gives thumbOffset = 100, coorRange
                // = 200, 100 * 100 / 200 + 0.5 = 50.5, so 50.
                int i = Minimum + (int)((double)thumbOffset * (double)valueRange / (double)coorRange + 0.5);
                // Clicks past either end of the channel give out-of-range values. For example, x =
                // 300 in the example above gives thumbOffset 288 and 144, which is clamped to
                // Maximum 100.
                if (i > Maximum)
                    i = Maximum;
                else if (i < Minimum)
                    i = Minimum;

                NativeMethods.SendMessage(
                    this.Handle, TBM_SETPOS, new IntPtr(1), (IntPtr)i
                    );
            }
        }

        #region Properties
        /// <summary>
        /// Hides the base property, so assignments are only stored; the native control gets the
        /// value only while a key is down.
        /// </summary>
        public new int LargeChange
        {
            get => largeChange;
            set
            {
                if (value != largeChange)
                {
                    largeChange = value;
                }
            }
        }
        
        public new int SmallChange
        {
            get => smallChange;
            set
            {
                if (value != smallChange)
                {
                    smallChange = value;
                }
            }
        }
        #endregion Properties

        #region Fields
        /// <summary>
        /// big increment
        /// </summary>
        private int largeChange;

        /// <summary>
        /// small increment
        /// </summary>
        private int smallChange;
        #endregion Fields

        /// <summary>
        /// Gibt die zu verwendenden Ressourcen frei.
        /// </summary>
        /// <param name="disposing">
        /// true, wenn verwaltete Ressourcen gelöscht werden sollen, andernfalls false.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code

        #region Rectangle interoperability
        /// <summary>
        /// The fields are declared Left, Top, Right, Bottom in sequence to match the layout of the
        /// Win32 RECT that SendMessage fills by reference.
        /// </summary>
        [DebuggerDisplay("Left = {Left}, Top = {Top}, Right = {Right}, Bottom = {Bottom}, H={Bottom-Top}, W={Right-Left}")]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public int Height
            {
                get => Bottom-Top;
            }
            public int Width
            {
                get => Right-Left;
            }

            /// <summary>
            /// Turns edge coordinates into location plus size; for example, Left 8 and Right 16
            /// give Width 8.
            /// </summary>
            public static explicit operator Rectangle(RECT value)
            {
                return new Rectangle(value.Left, value.Top, value.Width, value.Height);
            }
        }
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// One SendMessage overload marshals a RECT by reference for the rectangle queries; the
        /// other passes plain pointer-sized values for TBM_SETPOS.
        /// </summary>
        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wp, ref RECT lp);

            [DllImport("user32.dll")]
            public static extern IntPtr SendMessage(IntPtr hwnd, uint msg, IntPtr wp, IntPtr lp);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
