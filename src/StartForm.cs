using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Resources;

namespace Gapple
{
	public class StartForm : Form
	{
		public ResourceManager resources = new ResourceManager(typeof(StartForm));
		private System.Drawing.Bitmap backgroundImage = null;
		private string iniFilePath = "gapple.ini";
		private Game gameForm;
		private GameState gameState;
		private System.Windows.Forms.PictureBox pictureBox1;
		private Serializer gameStateSerializer;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox5;
		private Microsoft.WindowsCE.Forms.HardwareButton hardwareButton1;
		private System.Windows.Forms.PictureBox pictureBox6;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The state is loaded first so every click handler finds gameState and its serializer set.
		/// </summary>
		public StartForm()
		{
			InitializeComponent();
			InitGameState();
			pictureBox1.Size = this.Size;
			backgroundImage = ((Bitmap)(resources.GetObject("blackStartBkg")));
			// Holds pairs of image then target box, which the loop reads two at a time, so the
			// order must stay paired.
			ArrayList buttons = new ArrayList();
			buttons.Add(  ((Bitmap)(resources.GetObject("settings"))) );
			buttons.Add(  pictureBox2 );
			buttons.Add(  ((Bitmap)(resources.GetObject("scores"))) );
			buttons.Add(  pictureBox3 );
			buttons.Add(  ((Bitmap)(resources.GetObject("play"))) );
			buttons.Add(  pictureBox4 );
			buttons.Add(  ((Bitmap)(resources.GetObject("about"))) );
			buttons.Add(  pictureBox5 );
			buttons.Add(  ((Bitmap)(resources.GetObject("exit"))) );
			buttons.Add(  pictureBox6 );

			for (int i= 0; i <buttons.Count; i+=2)
			{
				DrawButton(  (Bitmap)(buttons[i]), (PictureBox) (buttons[i+1])    );
			}
		}

		private void DrawButton(Bitmap image, PictureBox pictureBoxN)
		{
			// Copies the button onto a fresh bitmap with the colour at pixel (1,1) made
			// transparent, then sizes the box to fit it.
			Bitmap newImg = new Bitmap(image.Size.Width, image.Size.Height);
			Graphics g = Graphics.FromImage(newImg);
			pictureBoxN.Size = newImg.Size;
			System.Drawing.Imaging.ImageAttributes imgattr = new System.Drawing.Imaging.ImageAttributes();
			imgattr.SetColorKey(image.GetPixel(1,1), image.GetPixel(1,1));
			g.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imgattr);
			g.Dispose();
			imgattr.Dispose();
			pictureBoxN.Image = newImg;
		}

		/// <summary>
		/// A missing file gets a default state written at once. Otherwise the file is loaded, and
		/// the serializer is built from that object's type, so the file must hold a GameState.
		/// </summary>
		private void InitGameState()
		{
			if (!System.IO.File.Exists(iniFilePath))
			{
				gameState = new GameState();
				gameStateSerializer = new Serializer(iniFilePath, gameState);
				gameStateSerializer.Serialize();
			}
			else
			{
				// This name must match GameState's namespace and class for Type.GetType to find
				// it.
				object obj = Serializer.Deserialize(iniFilePath, "Gapple.GameState");					
				gameState = obj as GameState;
				gameStateSerializer = new Serializer(iniFilePath, gameState);
			}
		}

		private void pictureBox2_Click(object sender, System.EventArgs e) //Settings
		{
			// The settings form receives the shared state and its serializer.
			SettingsForm settingsForm = new SettingsForm(gameState, gameStateSerializer);
			settingsForm.Show();
		}

		private void pictureBox3_Click(object sender, System.EventArgs e) //Scores
		{
			// The scores form reads gameState's own list, not a copy.
			ScoresListForm scores = new ScoresListForm(gameState.ScoresList);
			scores.Show();

		}

		private void pictureBox4_Click(object sender, System.EventArgs e) //Play
		{
			// Each Play tap builds a new Game from the shared state.
			this.gameForm = new Game(gameState);
			gameForm.Show();
		}

		private void pictureBox5_Click(object sender, System.EventArgs e) //About
		{
			About aboutForm = new About();
			aboutForm.Show();
		}

		private void pictureBox6_Click(object sender, System.EventArgs e) //Exit
		{
			// The state is saved before the form is disposed and closed.
			gameStateSerializer.Serialize();
			this.Dispose();
			this.Close();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartForm));
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.pictureBox4 = new System.Windows.Forms.PictureBox();
			this.pictureBox5 = new System.Windows.Forms.PictureBox();
			this.pictureBox6 = new System.Windows.Forms.PictureBox();
			this.hardwareButton1 = new Microsoft.WindowsCE.Forms.HardwareButton();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(227, 304);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// pictureBox2
			// 
			this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox2.Location = new System.Drawing.Point(109, 118);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(100, 24);
			this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
			// 
			// pictureBox3
			// 
			this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox3.Location = new System.Drawing.Point(107, 234);
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.Size = new System.Drawing.Size(100, 24);
			this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
			// 
			// pictureBox4
			// 
			this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox4.Location = new System.Drawing.Point(137, 171);
			this.pictureBox4.Name = "pictureBox4";
			this.pictureBox4.Size = new System.Drawing.Size(100, 34);
			this.pictureBox4.Click += new System.EventHandler(this.pictureBox4_Click);
			// 
			// pictureBox5
			// 
			this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox5.Location = new System.Drawing.Point(3, 140);
			this.pictureBox5.Name = "pictureBox5";
			this.pictureBox5.Size = new System.Drawing.Size(100, 31);
			this.pictureBox5.Click += new System.EventHandler(this.pictureBox5_Click);
			// 
			// pictureBox6
			// 
			this.pictureBox6.BackColor = System.Drawing.Color.Transparent;
			this.pictureBox6.Location = new System.Drawing.Point(31, 270);
			this.pictureBox6.Name = "pictureBox6";
			this.pictureBox6.Size = new System.Drawing.Size(100, 34);
			this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
			// 
			// StartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.pictureBox5);
			this.Controls.Add(this.pictureBox6);
			this.Controls.Add(this.pictureBox4);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "StartForm";
			this.Text = "Gapple";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
	}
}
