/*
 * Start menu. The constructor loads the saved game state, or writes a default one when none
 * exists, then renders the button bitmaps into picture boxes. Each button opens a form that
 * receives the same GameState or its score list, and Exit saves that same object, so any change to
 * it through those forms is written.
 */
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
		private System.Windows.Forms.PictureBox backgroundBox;
		private Serializer gameStateSerializer;
		private System.Windows.Forms.PictureBox settingsButton;
		private System.Windows.Forms.PictureBox scoresButton;
		private System.Windows.Forms.PictureBox playButton;
		private System.Windows.Forms.PictureBox aboutButton;
		private Microsoft.WindowsCE.Forms.HardwareButton hardwareButton1;
		private System.Windows.Forms.PictureBox exitButton;
		private System.ComponentModel.IContainer components = null;

		public StartForm()
		{
			InitializeComponent();
			InitGameState();
			backgroundBox.Size = this.Size;
			backgroundImage = ((Bitmap)(resources.GetObject("blackStartBkg")));
			// Bitmaps and their picture boxes alternate, so the loop steps by two and pairs item i
			// with item i+1, for example the settings bitmap with settingsButton.
			ArrayList buttons = new ArrayList();
			buttons.Add(  resources.GetObject("settings") );
			buttons.Add(  settingsButton );
			buttons.Add(  resources.GetObject("scores") );
			buttons.Add(  scoresButton );
			buttons.Add(  resources.GetObject("play") );
			buttons.Add(  playButton );
			buttons.Add(  resources.GetObject("about") );
			buttons.Add(  aboutButton );
			buttons.Add(  resources.GetObject("exit") );
			buttons.Add(  exitButton );

			for (int i= 0; i <buttons.Count; i+=2)
			{
				DrawButton(  (Bitmap)(buttons[i]), (PictureBox) (buttons[i+1])    );
			}
		}

		/// <summary>
		/// The color at pixel (1,1) is treated as background and left out when the image is copied
		/// onto a fresh bitmap of the same size, and the box is resized to fit it.
		/// </summary>
		private void DrawButton(Bitmap image, PictureBox pictureBoxN)
		{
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

		private void InitGameState()
		{
			// On first run the defaults are written at once, so the file exists for later starts.
			if (!System.IO.File.Exists(iniFilePath))
			{
				gameState = new GameState();
				gameStateSerializer = new Serializer(iniFilePath, gameState);
				gameStateSerializer.Serialize();
			}
			else
			{
				object obj = Serializer.Deserialize(iniFilePath, "Gapple.GameState");					
				gameState = obj as GameState;
				// The serializer keeps this instance, so later saves write its current contents.
				gameStateSerializer = new Serializer(iniFilePath, gameState);
			}
		}

		private void settingsButton_Click(object sender, System.EventArgs e)
		{
			SettingsForm settingsForm = new SettingsForm(gameState, gameStateSerializer);
			settingsForm.Show();
		}

		private void scoresButton_Click(object sender, System.EventArgs e)
		{
			ScoresListForm scores = new ScoresListForm(gameState.ScoresList);
			scores.Show();

		}

		private void playButton_Click(object sender, System.EventArgs e)
		{
			// A new Game is created on each press, all sharing one GameState.
			this.gameForm = new Game(gameState);
			gameForm.Show();
		}

		private void aboutButton_Click(object sender, System.EventArgs e)
		{
			About aboutForm = new About();
			aboutForm.Show();
		}

		private void exitButton_Click(object sender, System.EventArgs e)
		{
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

		/// <summary>
		/// Designer layout; its local resources shadows the field of the same name.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartForm));
			this.backgroundBox = new System.Windows.Forms.PictureBox();
			this.settingsButton = new System.Windows.Forms.PictureBox();
			this.scoresButton = new System.Windows.Forms.PictureBox();
			this.playButton = new System.Windows.Forms.PictureBox();
			this.aboutButton = new System.Windows.Forms.PictureBox();
			this.exitButton = new System.Windows.Forms.PictureBox();
			this.hardwareButton1 = new Microsoft.WindowsCE.Forms.HardwareButton();
			this.SuspendLayout();
			// 
			// backgroundBox
			// 
			this.backgroundBox.BackColor = System.Drawing.Color.Transparent;
			this.backgroundBox.Image = ((System.Drawing.Image)(resources.GetObject("backgroundBox.Image")));
			this.backgroundBox.Location = new System.Drawing.Point(0, 0);
			this.backgroundBox.Name = "backgroundBox";
			this.backgroundBox.Size = new System.Drawing.Size(227, 304);
			this.backgroundBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			// 
			// settingsButton
			// 
			this.settingsButton.BackColor = System.Drawing.Color.Transparent;
			this.settingsButton.Location = new System.Drawing.Point(109, 118);
			this.settingsButton.Name = "settingsButton";
			this.settingsButton.Size = new System.Drawing.Size(100, 24);
			this.settingsButton.Click += new System.EventHandler(this.settingsButton_Click);
			// 
			// scoresButton
			// 
			this.scoresButton.BackColor = System.Drawing.Color.Transparent;
			this.scoresButton.Location = new System.Drawing.Point(107, 234);
			this.scoresButton.Name = "scoresButton";
			this.scoresButton.Size = new System.Drawing.Size(100, 24);
			this.scoresButton.Click += new System.EventHandler(this.scoresButton_Click);
			// 
			// playButton
			// 
			this.playButton.BackColor = System.Drawing.Color.Transparent;
			this.playButton.Location = new System.Drawing.Point(137, 171);
			this.playButton.Name = "playButton";
			this.playButton.Size = new System.Drawing.Size(100, 34);
			this.playButton.Click += new System.EventHandler(this.playButton_Click);
			// 
			// aboutButton
			// 
			this.aboutButton.BackColor = System.Drawing.Color.Transparent;
			this.aboutButton.Location = new System.Drawing.Point(3, 140);
			this.aboutButton.Name = "aboutButton";
			this.aboutButton.Size = new System.Drawing.Size(100, 31);
			this.aboutButton.Click += new System.EventHandler(this.aboutButton_Click);
			// 
			// exitButton
			// 
			this.exitButton.BackColor = System.Drawing.Color.Transparent;
			this.exitButton.Location = new System.Drawing.Point(31, 270);
			this.exitButton.Name = "exitButton";
			this.exitButton.Size = new System.Drawing.Size(100, 34);
			this.exitButton.Click += new System.EventHandler(this.exitButton_Click);
			// 
			// StartForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.aboutButton);
			this.Controls.Add(this.exitButton);
			this.Controls.Add(this.playButton);
			this.Controls.Add(this.scoresButton);
			this.Controls.Add(this.settingsButton);
			this.Controls.Add(this.backgroundBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "StartForm";
			this.Text = "Gapple";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);

		}
	}
}
