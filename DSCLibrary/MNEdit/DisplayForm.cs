using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;

namespace MNEdit
{
	/// <summary>
	/// The "Plot a copy in new window" window: shows its metafiles one below the other at the
	/// magnification it was made with.
	/// </summary>
	public class DisplayForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private int magnification;
		private int numberOfPlots;
		private Metafile[] mf;

		public int NumberOfPlots
		{
			get { return numberOfPlots; }
			set { numberOfPlots = value; }
		}

		/// <summary>
		/// The plots to show; the first NumberOfPlots of them are drawn, and the window is sized
		/// to hold them.
		/// </summary>
		public Metafile[] Mf
		{
			get { return mf; }
			set
			{
				mf = value;
				Size size = new Size(0, 0);
				for (int i = 0; i < numberOfPlots; i++)
				{
					size.Width = Math.Max(size.Width, mf[i].Width * magnification);
					size.Height += mf[i].Height * magnification;
				}
				this.AutoScrollMinSize = size;
				this.ClientSize = size;
			}
		}

		public DisplayForm(int magnification)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.magnification = magnification;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			//
			// DisplayForm
			//
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(440, 340);
			this.Name = "DisplayForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Plot";
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DisplayForm_Paint);
		}
		#endregion

		private void DisplayForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			int y = this.AutoScrollPosition.Y;
			for (int i = 0; i < numberOfPlots; i++)
			{
				e.Graphics.DrawImage(mf[i], this.AutoScrollPosition.X, y, mf[i].Width * magnification, mf[i].Height * magnification);
				y += mf[i].Height * magnification;
			}
		}
	}
}
