using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Gapple.Tests
{
	/// <summary>
	/// Drives the forms as the program does, through their own handlers, in a fresh working
	/// folder so that gapple.ini starts missing. Needs a display (Xvfb).
	/// </summary>
	public abstract class Driver : IDisposable
	{
		private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		private readonly string oldFolder = Environment.CurrentDirectory;

		protected Driver()
		{
			Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
		}

		public void Dispose()
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				form.Dispose();
			string folder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = oldFolder;
			Directory.Delete(folder, true);
		}

		protected static T Get<T>(object target, string field)
		{
			return (T)target.GetType().GetField(field, Any).GetValue(target);
		}

		/// <summary>Runs an event handler of the form, as a tap or a timer would.</summary>
		protected static void Tap(object form, string handler)
		{
			form.GetType().GetMethod(handler, Any).Invoke(form, new object[] { form, EventArgs.Empty });
		}

		protected static T Shown<T>() where T : Form
		{
			return Application.OpenForms.OfType<T>().Single();
		}

		protected static Bitmap Paint(Control control)
		{
			// Not disposed: after Game's GetHdc and ReleaseHdc, libgdiplus calls the graphics busy.
			Bitmap frame = new Bitmap(control.ClientSize.Width, control.ClientSize.Height);
			Graphics graphics = Graphics.FromImage(frame);
			control.GetType().GetMethod("OnPaint", Any).Invoke(control, new object[] { new PaintEventArgs(graphics, new Rectangle(Point.Empty, control.ClientSize)) });
			return frame;
		}

		/// <summary>The share of the frame's pixels in exactly this colour.</summary>
		protected static double Share(Bitmap frame, Color color)
		{
			int count = 0;
			for (int x = 0; x < frame.Width; x++)
				for (int y = 0; y < frame.Height; y++)
					if (frame.GetPixel(x, y).ToArgb() == color.ToArgb())
						count++;
			return (double)count / (frame.Width * frame.Height);
		}

		protected static readonly Color GreenBackground = Color.FromArgb(0x2e, 0x7d, 0x32);
		protected static readonly Color BlueBackground = Color.FromArgb(0x1e, 0x3a, 0x8a);
	}
}
