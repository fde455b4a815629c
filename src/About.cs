/*
 * Shows the rules of play on a black, maximized 240 by 320 form. The title, help text, prompt and
 * the form itself all send their Click to one handler, so a tap anywhere closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gapple
{
	/// <summary>
	/// Tells how the game is played.
	/// </summary>
	public class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.Label helpLabel;
		private System.Windows.Forms.Label continueLabel;

		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.helpLabel = new System.Windows.Forms.Label();
			this.continueLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 14F, System.Drawing.FontStyle.Bold);
			this.titleLabel.Location = new System.Drawing.Point(60, 20);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(120, 30);
			this.titleLabel.Text = "Gapple";
			this.titleLabel.Click += new System.EventHandler(this.About_Click);
			// 
			// helpLabel
			// 
			this.helpLabel.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8F, System.Drawing.FontStyle.Regular);
			this.helpLabel.Location = new System.Drawing.Point(10, 60);
			this.helpLabel.Name = "helpLabel";
			this.helpLabel.Size = new System.Drawing.Size(220, 210);
			this.helpLabel.Text = "Tilt the phone to roll the ball into the bubbles before they vanish.\n\n" +
				"+N: N points more\n" +
				"-N: N points less\n" +
				"Bomb: one life less\n" +
				"L+1: one life more\n" +
				"T+15: 15 seconds more\n" +
				"Crazy ball: back to the centre, the tilt reversed for a while\n\n" +
				"The game ends when the time or the lives run out.\n" +
				"A tap pauses, a double-click quits.";
			this.helpLabel.Click += new System.EventHandler(this.About_Click);
			// 
			// continueLabel
			// 
			this.continueLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.continueLabel.Location = new System.Drawing.Point(63, 279);
			this.continueLabel.Name = "continueLabel";
			this.continueLabel.Size = new System.Drawing.Size(114, 20);
			this.continueLabel.Text = "Tap to continue...";
			this.continueLabel.Click += new System.EventHandler(this.About_Click);
			// 
			// About
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.helpLabel);
			this.Controls.Add(this.continueLabel);
			this.ForeColor = System.Drawing.Color.White;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "About";
			this.Text = "About";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Click += new System.EventHandler(this.About_Click);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Nothing is added to this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public About()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A tap anywhere on the form, its text included, closes it.
		/// </summary>
		private void About_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
