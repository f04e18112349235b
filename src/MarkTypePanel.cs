/*
 * Shows a small picker window of ten clickable images: a three-by-three grid of marker shapes plus
 * a wide None strip underneath. The caller hands over its MainForm and the grid image cell being
 * edited. Hovering over an image swaps it to its lit variant, and leaving swaps it back. A click
 * sends the lit image and a shape name string to the parent's updateMarkerTypeCell for that cell,
 * then disposes the window. The window also disposes itself when it loses focus, so it closes
 * whether or not a choice is made.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ThemaG
{
	/// <summary>
	/// The window ends its own life: every path out, whether a click or a focus loss, ends in
	/// Dispose. The caller therefore only needs to create and show it.
	/// </summary>
	class MarkTypePanel : Form
	{
		/// <summary>
		/// This is the only route back to the caller. It is used solely in button_Click, once per
		/// panel, just before the panel is disposed.
		/// </summary>
		private MainForm thisParent;
		/// <summary>
		/// This cell is never read or changed here. It is handed back unchanged to
		/// updateMarkerTypeCell so that the parent knows which cell the choice belongs to.
		/// </summary>
		private DataGridViewImageCell thisImageCell;
		
		/// <summary>
		/// The nine shape images sit at x and y offsets of 0, 21 and 42, and buttonNone is the
		/// full-width row below them.
		/// </summary>
		private PictureBox buttonPlus, buttonTopTee, buttonBotTee, buttonLeftTee,
							buttonRightTee, buttonTopLeftCorn, buttonBotLeftCorn,
							buttonTopRightCorn, buttonBotRightCorn, buttonNone;

		/// <summary>
		/// Every picture box gets the same hand cursor, size and three shared handlers. Only the
		/// location, name and image stream differ between them, and the handlers use the sender to
		/// tell them apart.
		/// </summary>
		public MarkTypePanel(MainForm thisParent, DataGridViewImageCell thisImageCell)
		{
			this.thisParent = thisParent;
			this.thisImageCell = thisImageCell;
			this.BackColor = Color.White;

			this.buttonPlus = new PictureBox();
			this.buttonTopTee = new PictureBox();
			this.buttonBotTee = new PictureBox();
			this.buttonLeftTee = new PictureBox();
			this.buttonRightTee = new PictureBox();
			this.buttonTopLeftCorn = new PictureBox();
			this.buttonBotLeftCorn = new PictureBox();
			this.buttonTopRightCorn = new PictureBox();
			this.buttonBotRightCorn = new PictureBox();
			this.buttonNone = new PictureBox();
			// This is paired with ResumeLayout(false) after the ten Controls.Add calls, so that
			// adding them does not trigger a layout pass for each one.
			this.SuspendLayout();

			// buttonPlus
			this.buttonPlus.Cursor = Cursors.Hand;
			// Centre cell. Cells are 22 pixels wide but placed 21 apart, so neighbours share a
			// one-pixel edge. The right column then ends at 42 + 22 = 64, which matches the client
			// width.
			this.buttonPlus.Location = new Point(21, 21);
			this.buttonPlus.Name = "buttonPlus";
			// Every Image.FromStream call builds a new Image from a new stream. The hover and
			// leave handlers below replace this Image on each mouse move in or out.
			this.buttonPlus.Image = Image.FromStream(Common.streamPlus);
			this.buttonPlus.Size = new Size(22, 22);
			// All ten boxes are wired to these same three handlers. A new box must also get a
			// branch in each handler, or it will do nothing when clicked or hovered.
			this.buttonPlus.Click += new EventHandler(button_Click);
			this.buttonPlus.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonPlus.MouseLeave += new EventHandler(button_MouseLeave);
			
			// buttonTopTee
			this.buttonTopTee.Cursor = Cursors.Hand;
			// Top middle cell. The picture box positions match the shape names, so TopTee sits in
			// the top row and LeftTee in the left column.
			this.buttonTopTee.Location = new Point(21, 0);
			this.buttonTopTee.Name = "buttonTopTee";
			this.buttonTopTee.Image = Image.FromStream(Common.streamTopTee);
			this.buttonTopTee.Size = new Size(22, 22);
			this.buttonTopTee.Click += new EventHandler(button_Click);
			this.buttonTopTee.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonTopTee.MouseLeave += new EventHandler(button_MouseLeave);

			// buttonBotTee
			this.buttonBotTee.Cursor = Cursors.Hand;
			this.buttonBotTee.Location = new Point(21, 42);
			this.buttonBotTee.Name = "buttonBotTee";
			this.buttonBotTee.Image = Image.FromStream(Common.streamBotTee);
			this.buttonBotTee.Size = new Size(22, 22);
			this.buttonBotTee.Click += new EventHandler(button_Click);
			this.buttonBotTee.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonBotTee.MouseLeave += new EventHandler(button_MouseLeave);

			// buttonLeftTee
			this.buttonLeftTee.Cursor = Cursors.Hand;
			this.buttonLeftTee.Location = new Point(0, 21);
			this.buttonLeftTee.Name = "buttonLeftTee";
			this.buttonLeftTee.Image = Image.FromStream(Common.streamLeftTee);
			this.buttonLeftTee.Size = new Size(22, 22);
			this.buttonLeftTee.Click += new EventHandler(button_Click);
			this.buttonLeftTee.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonLeftTee.MouseLeave += new EventHandler(button_MouseLeave);

			// buttonRightTee
			this.buttonRightTee.Cursor = Cursors.Hand;
			this.buttonRightTee.Location = new Point(42, 21);
			this.buttonRightTee.Name = "buttonRightTee";
			this.buttonRightTee.Image = Image.FromStream(Common.streamRightTee);
			this.buttonRightTee.Size = new Size(22, 22);
			this.buttonRightTee.Click += new EventHandler(button_Click);
			this.buttonRightTee.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonRightTee.MouseLeave += new EventHandler(button_MouseLeave);

 			// buttonTopLeftCorn
			this.buttonTopLeftCorn.Cursor = Cursors.Hand;
			this.buttonTopLeftCorn.Location = new Point(0, 0);
			this.buttonTopLeftCorn.Name = "buttonTopLeftCorn";
			this.buttonTopLeftCorn.Image = Image.FromStream(Common.streamTopLeftCorn);
			this.buttonTopLeftCorn.Size = new Size(22, 22);
			this.buttonTopLeftCorn.Click += new EventHandler(button_Click);
			this.buttonTopLeftCorn.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonTopLeftCorn.MouseLeave += new EventHandler(button_MouseLeave);
			
			// buttonBotLeftCorn
			this.buttonBotLeftCorn.Cursor = Cursors.Hand;
			this.buttonBotLeftCorn.Location = new Point(0, 42);
			this.buttonBotLeftCorn.Name = "buttonBotLeftCorn";
			this.buttonBotLeftCorn.Image = Image.FromStream(Common.streamBotLeftCorn);
			this.buttonBotLeftCorn.Size = new Size(22, 22);
			this.buttonBotLeftCorn.Click += new EventHandler(button_Click);
			this.buttonBotLeftCorn.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonBotLeftCorn.MouseLeave += new EventHandler(button_MouseLeave);

			// buttonTopRightCorn
			this.buttonTopRightCorn.Cursor = Cursors.Hand;
			this.buttonTopRightCorn.Location = new Point(42, 0);
			this.buttonTopRightCorn.Name = "buttonTopRightCorn";
			this.buttonTopRightCorn.Image = Image.FromStream(Common.streamTopRightCorn);
			this.buttonTopRightCorn.Size = new Size(22, 22);
			this.buttonTopRightCorn.Click += new EventHandler(button_Click);
			this.buttonTopRightCorn.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonTopRightCorn.MouseLeave += new EventHandler(button_MouseLeave);
			
			// buttonBotRightCorn
			this.buttonBotRightCorn.Cursor = Cursors.Hand;
			this.buttonBotRightCorn.Location = new Point(42, 42);
			this.buttonBotRightCorn.Name = "buttonBotRightCorn";
			this.buttonBotRightCorn.Image = Image.FromStream(Common.streamBotRightCorn);
			this.buttonBotRightCorn.Size = new Size(22, 22);
			this.buttonBotRightCorn.Click += new EventHandler(button_Click);
			this.buttonBotRightCorn.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonBotRightCorn.MouseLeave += new EventHandler(button_MouseLeave);

			// buttonNone
			this.buttonNone.Cursor = Cursors.Hand;
			// The None strip starts at y 63, one pixel above the bottom of the last grid row (42 +
			// 22). It is 64 wide, so it spans all three columns.
			this.buttonNone.Location = new Point(0, 63);
			this.buttonNone.Name = "buttonNone";
			this.buttonNone.Image = Image.FromStream(Common.streamNone);
			this.buttonNone.Size = new Size(64, 22);
			this.buttonNone.Click += new EventHandler(button_Click);
			this.buttonNone.MouseEnter += new EventHandler(button_MouseEnter);
			this.buttonNone.MouseLeave += new EventHandler(button_MouseLeave);
			
			// MarkTypePanel
			// Tall enough for the None row below the grid: 63 + 22 = 85.
			this.ClientSize = new Size(64, 85);
			// The boxes never overlap by more than their one-pixel seams, so the order in which
			// they are added has no effect on what is visible.
			this.Controls.Add(this.buttonPlus);
			this.Controls.Add(this.buttonTopTee);
			this.Controls.Add(this.buttonBotTee);
			this.Controls.Add(this.buttonLeftTee);
			this.Controls.Add(this.buttonRightTee);
			this.Controls.Add(this.buttonTopLeftCorn);
			this.Controls.Add(this.buttonBotLeftCorn);
			this.Controls.Add(this.buttonTopRightCorn);
			this.Controls.Add(this.buttonBotRightCorn);
			this.Controls.Add(this.buttonNone);
			this.ResumeLayout(false);
			// This handler is attached after the controls are built, so focus changes during
			// construction are not handled by it.
			this.LostFocus += new EventHandler(this_LostFocus);
		}

		/// <summary>
		/// Closes the picker when the user moves focus elsewhere without choosing, which leaves the
		/// cell unchanged.
		/// </summary>
		void this_LostFocus(object sender, EventArgs e)
		{
			// Disposing takes the focus away too; Mono crashes on a Dispose inside Dispose.
			if (!this.Disposing)
				this.Dispose();
		}

		/// <summary>
		/// Matches the sender against each field to find the clicked box. It passes the lit image
		/// and a matching name to the parent, so the cell gets the same highlighted look the user
		/// saw while hovering. For example, clicking the bottom-left corner sends
		/// Common.streamBotLeftCornLit's image with "BotLeftCorn". Only the ten boxes are
		/// subscribed, so one branch matches on every click.
		/// </summary>
		private void button_Click(object sender, EventArgs e)
		{
			if (sender.Equals(buttonPlus))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamPlusLit), "Plus");
			}
			else if (sender.Equals(buttonTopTee))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamTopTeeLit), "TopTee");
			}
			else if (sender.Equals(buttonBotTee))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamBotTeeLit), "BotTee");
			}
			else if (sender.Equals(buttonLeftTee))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamLeftTeeLit), "LeftTee");
			}
			else if (sender.Equals(buttonRightTee))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamRightTeeLit), "RightTee");
			}
			else if (sender.Equals(buttonTopLeftCorn))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamTopLeftCornLit), "TopLeftCorn");
			}
			else if (sender.Equals(buttonBotLeftCorn))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamBotLeftCornLit), "BotLeftCorn");
			}
			else if (sender.Equals(buttonTopRightCorn))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamTopRightCornLit), "TopRightCorn");
			}
			else if (sender.Equals(buttonBotRightCorn))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamBotRightCornLit), "BotRightCorn");
			}
			else if (sender.Equals(buttonNone))
			{
				thisParent.updateMarkerTypeCell(thisImageCell, Image.FromStream(Common.streamNoneLit), "None");
			}
			// This runs after the parent call returns, so the cell update finishes while the panel
			// still exists. It also runs regardless of which branch ran, so any click closes the
			// picker.
			this.Dispose();
		}

		/// <summary>
		/// Shows the lit variant while the pointer is over a box. This is the same stream that
		/// button_Click later sends to the parent, so what the user previews is what the cell
		/// receives.
		/// </summary>
		private void button_MouseEnter(object sender, EventArgs e)
		{
			if (sender.Equals(buttonPlus))
			{
				this.buttonPlus.Image = Image.FromStream(Common.streamPlusLit);
			}
			else if (sender.Equals(buttonTopTee))
			{
				this.buttonTopTee.Image = Image.FromStream(Common.streamTopTeeLit);
			}
			else if (sender.Equals(buttonBotTee))
			{
				this.buttonBotTee.Image = Image.FromStream(Common.streamBotTeeLit);
			}
			else if (sender.Equals(buttonLeftTee))
			{
				this.buttonLeftTee.Image = Image.FromStream(Common.streamLeftTeeLit);
			}
			else if (sender.Equals(buttonRightTee))
			{
				this.buttonRightTee.Image = Image.FromStream(Common.streamRightTeeLit);
			}
			else if (sender.Equals(buttonTopLeftCorn))
			{
				this.buttonTopLeftCorn.Image = Image.FromStream(Common.streamTopLeftCornLit);
			}
			else if (sender.Equals(buttonBotLeftCorn))
			{
				this.buttonBotLeftCorn.Image = Image.FromStream(Common.streamBotLeftCornLit);
			}
			else if (sender.Equals(buttonTopRightCorn))
			{
				this.buttonTopRightCorn.Image = Image.FromStream(Common.streamTopRightCornLit);
			}
			else if (sender.Equals(buttonBotRightCorn))
			{
				this.buttonBotRightCorn.Image = Image.FromStream(Common.streamBotRightCornLit);
			}
			else if (sender.Equals(buttonNone))
			{
				this.buttonNone.Image = Image.FromStream(Common.streamNoneLit);
			}
		}

		/// <summary>
		/// Puts back the unlit image from the same stream the constructor used, so each enter and
		/// leave pair returns the box to its starting look.
		/// </summary>
		private void button_MouseLeave(object sender, EventArgs e)
		{
			if (sender.Equals(buttonPlus))
			{
				this.buttonPlus.Image = Image.FromStream(Common.streamPlus);
			}
			else if (sender.Equals(buttonTopTee))
			{
				this.buttonTopTee.Image = Image.FromStream(Common.streamTopTee);
			}
			else if (sender.Equals(buttonBotTee))
			{
				this.buttonBotTee.Image = Image.FromStream(Common.streamBotTee);
			}
			else if (sender.Equals(buttonLeftTee))
			{
				this.buttonLeftTee.Image = Image.FromStream(Common.streamLeftTee);
			}
			else if (sender.Equals(buttonRightTee))
			{
				this.buttonRightTee.Image = Image.FromStream(Common.streamRightTee);
			}
			else if (sender.Equals(buttonTopLeftCorn))
			{
				this.buttonTopLeftCorn.Image = Image.FromStream(Common.streamTopLeftCorn);
			}
			else if (sender.Equals(buttonBotLeftCorn))
			{
				this.buttonBotLeftCorn.Image = Image.FromStream(Common.streamBotLeftCorn);
			}
			else if (sender.Equals(buttonTopRightCorn))
			{
				this.buttonTopRightCorn.Image = Image.FromStream(Common.streamTopRightCorn);
			}
			else if (sender.Equals(buttonBotRightCorn))
			{
				this.buttonBotRightCorn.Image = Image.FromStream(Common.streamBotRightCorn);
			}
			else if (sender.Equals(buttonNone))
			{
				this.buttonNone.Image = Image.FromStream(Common.streamNone);
			}
		}
	}
}
