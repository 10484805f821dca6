/*
 * Draws each row of a list box with its ImageListItem's image at the left and its text after it,
 * in bold when the item is marked; the item also carries a free tag.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DatabaseObjectSearcherUI.Controls
{
	public class ImageListBox : ListBox
	{
		public ImageList ImageList { get; set; }

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			// Index is -1 when there is no item to paint, so only the background and focus
			// rectangle are drawn.
			if (e.Index >= 0)
			{
				var item = Items[e.Index] as ImageListItem;
				int left = e.Bounds.Left;
				// Items that are not ImageListItem, or whose image index lies past the list, get
				// no image and their text starts at the row's left edge.
				if (item != null && ImageList != null && item.ImageIndex < ImageList.Images.Count)
				{
					ImageList.Draw(e.Graphics, left, e.Bounds.Top, item.ImageIndex);
					left += ImageList.ImageSize.Width;
				}
				using (var font = new Font(e.Font, item != null && item.Mark ? FontStyle.Bold : FontStyle.Regular))
				{
					TextRenderer.DrawText(e.Graphics, Items[e.Index].ToString(), font, new Point(left, e.Bounds.Top), e.ForeColor);
				}
			}
			e.DrawFocusRectangle();
		}
	}

	public class ImageListItem
	{
		public ImageListItem(string text, int imageIndex, bool mark)
		{
			Text = text;
			ImageIndex = imageIndex;
			Mark = mark;
		}

		public string Text { get; private set; }

		public int ImageIndex { get; private set; }

		public bool Mark { get; private set; }

		public object Tag { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}
}
