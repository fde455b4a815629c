/*
 * A full-screen list of score entries, painted directly in OnPaint in the order the list holds
 * them, showing each entry's points, time and Count value; entries flagged lastScore are yellow.
 * Tapping anywhere closes the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Gapple
{
	/// <summary>
	/// Provides UI interface displaying scores list.
	/// </summary>
	public class ScoresListForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label continueLabel;
		public ArrayList Scores;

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
			this.continueLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// continueLabel
			// 
			this.continueLabel.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.continueLabel.Location = new System.Drawing.Point(63, 279);
			this.continueLabel.Name = "continueLabel";
			this.continueLabel.Size = new System.Drawing.Size(114, 20);
			this.continueLabel.Text = "Tap to continue...";
			// 
			// ScoresListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.continueLabel);
			this.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "ScoresListForm";
			this.Text = "ScoresList";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.ScoresList_Load);
			this.Click += new System.EventHandler(this.ScoresList_Click);
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;

		public ScoresListForm(ArrayList scores)
		{
			InitializeComponent();	
			// Keeps the caller's list itself, so each paint shows the list as it is at that
			// moment.
			this.Scores = scores;
		}

		private void ScoresList_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ScoresList_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Font myFont = new Font(FontFamily.GenericSansSerif, 9);

			SolidBrush brushWhite = new SolidBrush(Color.White);
			SolidBrush brushYellow = new SolidBrush(Color.Yellow);
			float left = 40;
			// The first row lands at 140, because top grows by 30 before each row is drawn.
			float top = 110;

			int i = 1;
			using (Font titleFont = new Font(FontFamily.GenericSansSerif, 14, FontStyle.Bold))
				e.Graphics.DrawString("Scores", titleFont, brushWhite, 60, 60);
			foreach (ScoreListElem item in Scores)
			{
				top += 30;
				String score = i.ToString() + ". Points: " + item.Score.ToString() + ", Time: " + item.Time.ToString() + ", Score: " + item.Count().ToString();
				SolidBrush brush;
				if (item.lastScore)
					brush = brushYellow;
				else
					brush = brushWhite;
				e.Graphics.DrawString(score, myFont, brush, left, top);
				i++;  
			}
			// The font and brushes are made on every paint and released here; the title font is
			// released by its using block.
			myFont.Dispose();
			brushWhite.Dispose();
			brushYellow.Dispose();
		}
	}
}
