/*
 * Drives the Form1 window end to end by reading and setting its private controls and fields
 * through reflection. Most tests open the form with Start, which answers the welcome box. They
 * then press buttons with PerformClick or send an Enter key press to text boxes. Throughout,
 * Answer polls on a timer for open message boxes, records each one and closes it with a scripted
 * result. Test images are white outlines on black, and StartWithLibrary loads a square and a
 * triangle into the shape library before the tests check naming, browsing, clearing, comparison
 * reports and input limits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WindowsApplication1;
using Xunit;

public class Form1Tests
{
	// Answers, in turn, each message box that the call shows (OK once no answer is left) and returns "caption|text" of each.
	static List<string> Answer(Action call, params DialogResult[] answers)
	{
		// Holds "caption|text" of each box in the order the boxes are first seen.
		var shown = new List<string>();
		// A box stays open for a moment after its result is set, so later ticks must skip boxes
		// already answered.
		var answered = new HashSet<Form>();
		// This Windows Forms timer ticks on the UI thread, so it keeps firing while a modal
		// message box runs its own message loop inside the call.
		var timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) =>
		{
			foreach (Form box in Application.OpenForms.Cast<Form>().ToArray())
				if (box.GetType().Name == "MessageBoxForm" && answered.Add(box))
				{
					// The box text is read from a non-public field of the box's own class, so this
					// depends on that field existing.
					shown.Add(box.Text + "|" + box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
					// After Add, the set's count is this box's 1-based position: with answers {No,
					// No}, the second box gets answers[1] and a third gets OK. Setting
					// DialogResult closes the modal box.
					box.DialogResult = answered.Count <= answers.Length ? answers[answered.Count - 1] : DialogResult.OK;
				}
		};
		timer.Start();
		// Disposing in finally stops the polling even when the call throws.
		try { call(); }
		finally { timer.Dispose(); }
		return shown;
	}

	static T Field<T>(Form1 form, string name)
	{
		// Reads a non-public instance field of Form1 by name; a wrong name makes GetField return
		// null and the read fails.
		return (T)typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
	}

	static List<string> Click(Form1 form, string button, params DialogResult[] answers)
	{
		return Answer(() => Field<Button>(form, button).PerformClick(), answers);
	}

	static List<string> Enter(Form1 form, string textBox, string text)
	{
		TextBox box = Field<TextBox>(form, textBox);
		box.Text = text;
		// Calls the protected OnKeyPress with a carriage return, which raises KeyPress as if Enter
		// were typed in the box.
		return Answer(() => typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { new KeyPressEventArgs('\r') }));
	}

	static Form1 Start()
	{
		Form1 form = null;
		// The constructor itself shows the welcome box, so construction has to run inside Answer.
		Answer(() => form = new Form1());
		form.Show();
		return form;
	}

	// White, single-pixel outlines on black, one closed polygon each.
	static Bitmap Draw(params Point[][] outlines)
	{
		// Same size as the image pictureBox1 holds after start-up.
		var bmp = new Bitmap(361, 400);
		using (Graphics g = Graphics.FromImage(bmp))
			g.Clear(Color.Black);
		foreach (Point[] outline in outlines)
			for (int i = 0; i < outline.Length; i++)
			{
				// The modulo wraps the last vertex back to the first, closing the polygon.
				Point a = outline[i], b = outline[(i + 1) % outline.Length];
				// Steps along the longer axis so no pixel is skipped: from (40,40) to (120,40), n
				// is 80 and x runs 40..120 one pixel per step.
				int n = Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y));
				for (int t = 0; t <= n; t++)
					bmp.SetPixel(a.X + (b.X - a.X) * t / n, a.Y + (b.Y - a.Y) * t / n, Color.White);
			}
		return bmp;
	}

	static Point[] Rectangle(int x, int y, int width, int height)
	{
		// Corners run clockwise; an outline 80 wide covers 81 pixels, which gives the 81 by 81
		// shape image checked later.
		return new[] { new Point(x, y), new Point(x + width, y), new Point(x + width, y + height), new Point(x, y + height) };
	}

	static readonly Point[] Square = Rectangle(40, 40, 80, 80);
	static readonly Point[] Triangle = { new Point(180, 200), new Point(300, 200), new Point(240, 320) };

	static Form1 StartWithLibrary()
	{
		Form1 form = Start();
		// The two outlines do not touch, so the library gets exactly two shapes.
		Field<PictureBox>(form, "pictureBox1").Image = Draw(Square, Triangle);
		Click(form, "AddLibraryButton");
		return form;
	}

	static string Name(Form1 form, int shape)
	{
		return ((Form1.Mshape)Field<ArrayList>(form, "KnownShapes")[shape]).name;
	}

	static List<string> Texts(Control panel)
	{
		// Reads the text of every label in one comparison result panel.
		return panel.Controls.OfType<Label>().Select(label => label.Text).ToList();
	}

	[Fact]
	public void StartShowsWelcomeThenWindowWithItsImages()
	{
		Form1 form = null;
		List<string> shown = Answer(() => form = new Form1());
		using (form)
		{
			// The welcome box is the only box shown during construction.
			Assert.Single(shown);
			Assert.StartsWith("Welcome...|Welcome to Image Comparison 3.40", shown[0]);
			Assert.Equal("Image Comparison 3.40", form.Text);
			Assert.Equal(new Size(361, 400), Field<PictureBox>(form, "pictureBox1").Image.Size);
			Assert.Equal(new Size(186, 139), Field<PictureBox>(form, "pictureBox2").Image.Size);
			Assert.Equal(new Size(189, 23), Field<PictureBox>(form, "pictureBox8").Image.Size);
		}
	}

	[Fact]
	public void AddToLibraryKeepsEachShapeWhole()
	{
		using (Form1 form = StartWithLibrary())
		{
			ArrayList shapes = Field<ArrayList>(form, "KnownShapes");
			Assert.Equal(2, shapes.Count);
			Assert.Equal("Unnammed Shape #1", Name(form, 0));
			Assert.Equal("Unnammed Shape #2", Name(form, 1));
			Assert.Equal("0", Field<TextBox>(form, "ShapeIndexTextBox").Text);
			Assert.Equal("Unnammed Shape #1", Field<TextBox>(form, "ShapeNameTextBox").Text);
			Bitmap square = ((Form1.Mshape)shapes[0]).Image;
			Assert.Same(square, Field<PictureBox>(form, "pictureBox3").Image);
			Assert.Equal(new Size(81, 81), square.Size);
			// Every pixel on all four edges must be white, so cropping kept the whole outline.
			for (int i = 0; i <= 80; i++)
				foreach (Point p in new[] { new Point(i, 0), new Point(i, 80), new Point(0, i), new Point(80, i) })
					Assert.Equal(Color.White.ToArgb(), square.GetPixel(p.X, p.Y).ToArgb());
		}
		using (Form1 form = Start())
		{
			// Without the test drawing, adding reports that shape #0 does not exist and adds
			// nothing.
			Assert.Equal(new[] { "|Shape #0 does not exist." }, Click(form, "AddLibraryButton"));
			Assert.Empty(Field<ArrayList>(form, "KnownShapes"));
		}
	}

	[Fact]
	public void BrowseLibrary()
	{
		using (Form1 form = StartWithLibrary())
		{
			ArrayList shapes = Field<ArrayList>(form, "KnownShapes");
			TextBox index = Field<TextBox>(form, "ShapeIndexTextBox");
			PictureBox viewer = Field<PictureBox>(form, "pictureBox3");
			Click(form, "LibRightButton");
			Assert.Equal("1", index.Text);
			Assert.Same(((Form1.Mshape)shapes[1]).Image, viewer.Image);
			Assert.Equal("Unnammed Shape #2", Field<TextBox>(form, "ShapeNameTextBox").Text);
			// Moving right at the last shape keeps the index at 1.
			Click(form, "LibRightButton");
			Assert.Equal("1", index.Text);
			Click(form, "LibLeftButton");
			Assert.Equal("0", index.Text);
			Assert.Same(((Form1.Mshape)shapes[0]).Image, viewer.Image);
			// An index past the end shows a box and leaves the viewer and name as they were.
			index.Text = "5";
			Assert.Equal(new[] { "|Shape #5 does not exist." }, Click(form, "GoShapeButton"));
			Assert.Same(((Form1.Mshape)shapes[0]).Image, viewer.Image);
			Assert.Equal("Unnammed Shape #1", Field<TextBox>(form, "ShapeNameTextBox").Text);
		}
	}

	[Fact]
	public void NameShape()
	{
		using (Form1 form = StartWithLibrary())
		{
			TextBox index = Field<TextBox>(form, "ShapeIndexTextBox");
			TextBox name = Field<TextBox>(form, "ShapeNameTextBox");
			index.Text = "1";
			name.Text = "Triangle";
			Assert.Empty(Click(form, "SetShapeNameButton"));
			index.Text = "0";
			// Pressing Enter in the name box renames the shape at the index box's value, here 0,
			// without showing a box.
			Assert.Empty(Enter(form, "ShapeNameTextBox", "Square"));
			name.Text = "";
			// Blanking the name and pressing Go shows that the name was stored in the library.
			Click(form, "GoShapeButton");
			Assert.Equal("Square", name.Text);
			Assert.Equal("Triangle", Name(form, 1));
			index.Text = "2";
			Assert.Equal(new[] { "|Shape #2 does not exist." }, Click(form, "SetShapeNameButton"));
			Assert.Equal("Square", Name(form, 0));
			Assert.Equal("Triangle", Name(form, 1));
		}
	}

	[Fact]
	public void ClearLibrary()
	{
		using (Form1 form = StartWithLibrary())
		{
			ArrayList shapes = Field<ArrayList>(form, "KnownShapes");
			Assert.Equal(new[] { "Clear shape library|Are you sure you wish to clear the list of shapes?" }, Click(form, "ClearLibButton", DialogResult.No));
			Assert.Equal(2, shapes.Count);
			// Only a Yes answer empties the list and the viewer.
			Click(form, "ClearLibButton", DialogResult.Yes);
			Assert.Empty(shapes);
			Assert.Null(Field<PictureBox>(form, "pictureBox3").Image);
			// Numbering of unnamed shapes starts again at #1 after a clear.
			Click(form, "AddLibraryButton");
			Assert.Equal("Unnammed Shape #1", Name(form, 0));
			Assert.Equal("Unnammed Shape #2", Name(form, 1));
		}
	}

	[Fact]
	public void CompareShape()
	{
		using (Form1 form = StartWithLibrary())
		{
			// The 80 by 80 square at (150,100) matches the library square at (40,40), giving an
			// offset of (110,60). The thin 160 by 14 rectangle matches nothing well.
			Field<PictureBox>(form, "pictureBox2").Image = Draw(Rectangle(100, 250, 160, 14), Rectangle(150, 100, 80, 80));
			Field<CheckBox>(form, "OutAllCheckBox").Checked = true;
			// The single box offers to add the shape that matched below 75%, and answering Yes
			// stores it as "New Shape".
			List<string> shown = Click(form, "CompairButton", DialogResult.Yes);
			Assert.Single(shown);
			Assert.StartsWith("Add Non-Similar Shape?|This Shape is less than 75% similar", shown[0]);
			Assert.Equal(3, Field<ArrayList>(form, "KnownShapes").Count);
			Assert.Equal("New Shape", Name(form, 2));
			Control.ControlCollection panels = Field<Panel>(form, "panel6").Controls;
			// panel6 receives one result panel per shape found in the compared image.
			Assert.Equal(2, panels.Count);
			List<string> texts = Texts(panels[1]);
			Assert.Contains(texts, text => text.StartsWith("This shape is the similar to a Unnammed Shape #2"));
			// With OutAllCheckBox checked, the report lists the other library shape as well as the
			// closest match.
			Assert.Contains("This shape is the MOST similar to a Unnammed Shape #1\r\nOffset by (110,60)\r\nRotated CCW :0\r\nNo change in size.\r\nSimalarity %:100\r\n\r\n", texts);
		}
		using (Form1 form = Start())
		{
			// An empty library gives a warning box and no result panels.
			Assert.Equal(new[] { "You must scan a shape or shapes before you can do a comparison.|Warning no shapes exist!" }, Click(form, "CompairButton"));
			Assert.Empty(Field<Panel>(form, "panel6").Controls);
		}
	}

	[Fact]
	public void CompareShapeTellsRotationAndSize()
	{
		using (Form1 form = Start())
		{
			Field<PictureBox>(form, "pictureBox1").Image = Draw(Rectangle(40, 40, 120, 60));
			Click(form, "AddLibraryButton");
			// The first rectangle is the 120 by 60 library shape turned upright. The second is 1.5
			// times its size.
			Field<PictureBox>(form, "pictureBox2").Image = Draw(Rectangle(40, 40, 60, 120), Rectangle(150, 40, 180, 90));
			// The two No answers decline adding each shape.
			Click(form, "CompairButton", DialogResult.No, DialogResult.No);
			Control.ControlCollection panels = Field<Panel>(form, "panel6").Controls;
			Assert.Contains(Texts(panels[0]), text => text.Contains("\r\nRotated CCW :89\r\nNo change in size.\r\nSimalarity %:100\r\n"));
			Assert.Contains(Texts(panels[1]), text => text.Contains("\r\nRotated CCW :0\r\nSize increased to %:150.2"));
		}
	}

	[Fact]
	public void PixelDistAndMarginOfError()
	{
		using (Form1 form = Start())
		{
			Assert.Empty(Enter(form, "PixelDistTextBox", "3"));
			Assert.Equal(3, Field<int>(form, "step"));
			// A value outside 2–10 resets step and its text box to 5, not to the 3 accepted
			// before.
			Assert.Equal(new[] { "|Step must be between 2 - 10" }, Enter(form, "PixelDistTextBox", "11"));
			Assert.Equal(5, Field<int>(form, "step"));
			Assert.Equal("5", Field<TextBox>(form, "PixelDistTextBox").Text);
			Assert.Empty(Enter(form, "MOETextBox", "10"));
			Assert.Equal(10, Field<int>(form, "MOE"));
			// A value outside 0–20 resets MOE to 4, not to the 10 accepted before.
			Assert.Equal(new[] { "|Number of angles must be between 0 - 20" }, Enter(form, "MOETextBox", "21"));
			Assert.Equal(4, Field<int>(form, "MOE"));
			Assert.Equal("4", Field<TextBox>(form, "MOETextBox").Text);
		}
	}
}
