/*
 * Edits the background image and tilt sensitivity of a GameState shared with the caller, then
 * saves it through the caller's Serializer. The constructor fills the controls from the current
 * Settings. OK checks the sensitivity, writes both values back into that same Settings object,
 * serializes and closes. Because the object is edited in place, the caller sees the new values
 * without reloading the file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Gapple
{
	/// <summary>
	/// Lets the player choose the game's background and the tilt sensitivity.
	/// </summary>
	public class SettingsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label backgroundLabel;
		private System.Windows.Forms.ComboBox backgroundBox;
		private System.Windows.Forms.Label sensitivityLabel;
		private System.Windows.Forms.TextBox sensitivityBox;
		private System.Windows.Forms.Button okButton;
		private GameState gameState;
		private Serializer gameStateSerializer;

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

		/// <summary>
		/// The background names are those of the background images in Game's resources.
		/// </summary>
		private void InitializeComponent()
		{
			this.backgroundLabel = new System.Windows.Forms.Label();
			this.backgroundBox = new System.Windows.Forms.ComboBox();
			this.sensitivityLabel = new System.Windows.Forms.Label();
			this.sensitivityBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// backgroundLabel
			// 
			this.backgroundLabel.Location = new System.Drawing.Point(20, 60);
			this.backgroundLabel.Name = "backgroundLabel";
			this.backgroundLabel.Size = new System.Drawing.Size(200, 20);
			this.backgroundLabel.Text = "Background";
			// 
			// backgroundBox
			// 
			this.backgroundBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.backgroundBox.Items.AddRange(new object[] { "greenBkg", "blueBkg" });
			this.backgroundBox.Location = new System.Drawing.Point(20, 82);
			this.backgroundBox.Name = "backgroundBox";
			this.backgroundBox.Size = new System.Drawing.Size(200, 22);
			// 
			// sensitivityLabel
			// 
			this.sensitivityLabel.Location = new System.Drawing.Point(20, 120);
			this.sensitivityLabel.Name = "sensitivityLabel";
			this.sensitivityLabel.Size = new System.Drawing.Size(200, 20);
			this.sensitivityLabel.Text = "Sensitivity (larger is weaker)";
			// 
			// sensitivityBox
			// 
			this.sensitivityBox.ForeColor = System.Drawing.Color.Black;
			this.sensitivityBox.Location = new System.Drawing.Point(20, 142);
			this.sensitivityBox.Name = "sensitivityBox";
			this.sensitivityBox.Size = new System.Drawing.Size(200, 22);
			// 
			// okButton
			// 
			this.okButton.BackColor = System.Drawing.Color.Gray;
			this.okButton.Location = new System.Drawing.Point(80, 200);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(80, 30);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// SettingsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(240, 320);
			this.Controls.Add(this.backgroundLabel);
			this.Controls.Add(this.backgroundBox);
			this.Controls.Add(this.sensitivityLabel);
			this.Controls.Add(this.sensitivityBox);
			this.Controls.Add(this.okButton);
			this.ForeColor = System.Drawing.Color.White;
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "SettingsForm";
			this.Text = "Settings";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Edits the caller's state in place and saves it with the caller's serializer.
		/// </summary>
		public SettingsForm(GameState gameState, Serializer gameStateSerializer)
		{
			InitializeComponent();
			this.gameState = gameState;
			this.gameStateSerializer = gameStateSerializer;
			this.backgroundBox.SelectedItem = gameState.Settings.backgroundImage;
			this.sensitivityBox.Text = gameState.Settings.myArbitraryFeelGoodConstant.ToString();
		}

		/// <summary>
		/// Pointer divides the tilt by the sensitivity, so anything but a number above zero is
		/// refused: its label turns red and nothing is changed.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			double sensitivity;
			// The negated comparison also refuses NaN, which TryParse accepts and which fails
			// every comparison. For example, "0" and "abc" are both refused.
			if (!Double.TryParse(this.sensitivityBox.Text, out sensitivity) || !(sensitivity > 0))
			{
				this.sensitivityLabel.ForeColor = System.Drawing.Color.Red;
				return;
			}
			gameState.Settings.backgroundImage = (string)this.backgroundBox.SelectedItem;
			gameState.Settings.myArbitraryFeelGoodConstant = sensitivity;
			// Saving comes only after both fields are set, so the file gets both new values
			// together.
			gameStateSerializer.Serialize();
			this.Close();
		}
	}
}
