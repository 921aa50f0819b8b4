using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using torneTec.Visualization.Instruments.Adapter.DragAndDrop;
using torneTec.Visualization.Instruments.Adapter.Properties;

using torneTec.Visualization;
using torneTec.Visualization.Instruments;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// A window whose only task is to enhance the (real time) drag and drop feedback.
	/// </summary>
	/// <remarks>
	/// <para>It uses a layered windows, this means semitransparent pixels. To take advantage 
	/// of this bitmaps have to be created as 32 bpp ARGB bitmaps. The DropWindow delivers 
	/// his services via functions. The main function the <see cref="SetBitmap"/> takes 
	/// a managed bitmap and produces the unmanaged data necessary to create a layered window.</para>
	/// </remarks>
	public class DropWindow : Form
	{
		/// <summary>
		/// Initializes a <see cref="DropWindow"/>.
		/// </summary>
		public DropWindow()
		{
			//no decoration
			this.FormBorderStyle = FormBorderStyle.None;
		}

		/// <summary>
		/// Creates the layered window using the bitmap.
		/// </summary>
		/// <param name="bitmap">32ppp managed bitmap</param>
		/// <remarks>
		/// <para>The bitmap needs to be prepared before calling SetBitmap, because of the opacity 
		/// change and pixel alpha blending. Both things are causes by the underlying 
		/// <see cref="Win32.UpdateLayeredWindow"/> function. With other functions different behaviour is achievable.</para>
		/// </remarks>
		public void SetBitmap(Bitmap bitmap)
		{
			this.SetBitmap(bitmap, 255);
		}

		/// <summary>
		/// Creates a semitransparent layered window using given bitmap and opacity.
		/// </summary>
		/// <param name="bitmap">32ppp ARGB bitmap</param>
		/// <param name="opacity">opacity level</param>
		/// <remarks>
		/// <para>Using the <see cref="Win32.UpdateLayeredWindow"/> function its posible to change the 
		/// bitmap's opacity and make use of the bitmaps pixels' alpha values. In contrast to 
		/// the <see cref="SetBitmap"/> function which uses always opacity 255 you can vary opacity from 
		/// 255 to 0 to make the window slowly fade out.</para>
		/// </remarks>
		public void SetBitmap(Bitmap bitmap, byte opacity)
		{
			// UpdateLayeredWindow with per-pixel alpha needs premultiplied 32-bit ARGB input, so
			// other formats are rejected before any GDI object is created.
			if (bitmap.PixelFormat != PixelFormat.Format32bppArgb)
			{
				throw new ApplicationException("The bitmap must be 32ppp with alpha-channel.");
			}

			// The screen DC and the memory DC are both released in the finally block, on the
			// failure path as well.
			IntPtr screenDc = Win32.GetDC(IntPtr.Zero);
			IntPtr memDc = Win32.CreateCompatibleDC(screenDc);

			IntPtr hBitmap = IntPtr.Zero;
			IntPtr hOldBitmap = IntPtr.Zero;

			try
			{
				//get the bitmaps hbitmap
				hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
				//select it into the DC
				hOldBitmap = Win32.SelectObject(memDc, hBitmap);


				Win32.Size size = new Win32.Size(bitmap.Width, bitmap.Height);
				Win32.Point pointSource = new Win32.Point(0, 0);
				// The window is placed at its current Left and Top, so move the form before
				// calling this to reposition the feedback.
				Win32.Point topPos = new Win32.Point(Left, Top);
				// Call Windows API to update the window.

				Win32.BLENDFUNCTION blend = new Win32.BLENDFUNCTION();
				blend.BlendOp = 0;
				blend.BlendFlags = 0;
				// Constant opacity multiplies every pixel's alpha; 255 keeps the bitmap's own
				// alpha and 0 hides the window entirely.
				blend.SourceConstantAlpha = opacity;
				// An AlphaFormat of 1 selects the per-pixel source alpha channel.
				blend.AlphaFormat = 1;

				// The final flag selects alpha blending; the return value is not checked, so a
				// failed update goes unnoticed.
				Win32.UpdateLayeredWindow(this.Handle, screenDc, ref topPos, ref size, memDc, ref pointSource, 0, ref blend, 2);
			}
			finally
			{
				Win32.ReleaseDC(IntPtr.Zero, screenDc);

				if (hBitmap != IntPtr.Zero)
				{
					// The previous bitmap is selected back before the created one is deleted,
					// because GDI will not delete a bitmap still selected into a DC.
					Win32.SelectObject(memDc, hOldBitmap);
					Win32.DeleteObject(hBitmap);
				}

				Win32.DeleteDC(memDc);
			}
		}

		/// <summary>
		/// The the createparams of the window. This is used to create the underlying window. Change the createparams to get a layered window.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams cParms = base.CreateParams;
				// Set the extended alpha-blended layered window
				cParms.ExStyle |= 0x00080000;
				// Enable transparent drawing for the window
				cParms.ExStyle |= 32;

				return cParms;
			}
		}

		/// <summary>
		/// This designer method is never called by the constructor, so its size and disabled state
		/// are not applied.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // DropWindow
            // 
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Enabled = false;
            this.Name = "DropWindow";
            this.ResumeLayout(false);

		}
	}

}
