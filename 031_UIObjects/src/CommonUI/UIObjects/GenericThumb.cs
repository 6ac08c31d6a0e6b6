using System;
using System.Drawing;
using System.IO;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Makes the thumbnail of a file for a Bitmap of a list: pictures are scaled to fit the Bitmap;
	/// other files (video, music) have no picture here: asked for a type, the caller shows its "unknown" icon; asked for
	/// any file (no type, as the rename/modify panes ask) the thumbnail is the file's icon, as the shell gives.
	/// event_complete carries a RenderThumbArgments (the Bitmap, the path, the thumbnail or null).
	/// </summary>
	public class GenericThumb : IDisposable
	{
		private static readonly string[] s_pictureExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif", ".tif", ".tiff" };

		private readonly FILE_TYPE_SUPPORTED m_type;
		private string m_path;

		public event EventHandler event_complete;

		public GenericThumb() : this(FILE_TYPE_SUPPORTED.UNDEFINED)
		{
		}

		public GenericThumb(FILE_TYPE_SUPPORTED type)
		{
			m_type = type;
		}

		public string Path { get { return m_path; } set { m_path = value; } }

		public void Render(Bitmap surface)
		{
			System.Drawing.Bitmap thumb = null;
			bool picture = m_type == FILE_TYPE_SUPPORTED.IMAGE ||
				((m_type == FILE_TYPE_SUPPORTED.UNDEFINED || m_type == FILE_TYPE_SUPPORTED.ALL) &&
				 Array.IndexOf(s_pictureExtensions, System.IO.Path.GetExtension(m_path).ToLower()) >= 0);
			if (picture && File.Exists(m_path))
			{
				Rectangle place = surface != null ? surface.OriginalRect : Rectangle.Empty;
				using (Image image = Image.FromFile(m_path))
				{
					Size size = image.Size;
					if (place.Width > 0 && place.Height > 0)
					{
						// the picture at its own proportions, centred in the place it is drawn into (as ModifyPicturePane.LoadTexture)
						float scale = Math.Min((float)place.Width / size.Width, (float)place.Height / size.Height);
						size = new Size(Math.Max(1, (int)(size.Width * scale)), Math.Max(1, (int)(size.Height * scale)));
						thumb = new System.Drawing.Bitmap(place.Width, place.Height);
						using (Graphics g = Graphics.FromImage(thumb))
							g.DrawImage(image, (place.Width - size.Width) / 2, (place.Height - size.Height) / 2, size.Width, size.Height);
					}
					else
						thumb = new System.Drawing.Bitmap(image, size);
				}
			}
			if (thumb == null && m_type == FILE_TYPE_SUPPORTED.UNDEFINED && File.Exists(m_path))
				thumb = Icon.ExtractAssociatedIcon(m_path).ToBitmap();
			if (event_complete != null)
				event_complete(this, new RenderThumbArgments(surface, m_path, thumb));
		}

		public void Dispose()
		{
			event_complete = null;
		}
	}
}
