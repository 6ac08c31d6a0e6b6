using System;
using System.Drawing;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	public partial class BitBudget
	{
		/// <summary>
		/// Fills the vertex buffer with the pie of the remaining space: a fan around the centre of the
		/// control, from 12 o'clock clockwise over fDegree, one slice per 45 degrees (as UpdatePieImage
		/// draws it); the filler texture spans the control.
		/// </summary>
		private void PopulateVertexBuffer(Device device, float fDegree)
		{
			const int maxSlices = 8;
			if (m_vertexes == null || m_vertexes.Disposed)
				m_vertexes = new VertexBuffer(typeof(CustomVertex.TransformedTextured), maxSlices + 2, device, Usage.WriteOnly, CustomVertex.TransformedTextured.Format, Pool.Default);

			Rectangle r = ItemRect;
			float cx = r.X + r.Width / 2.0f;
			float cy = r.Y + r.Height / 2.0f;
			int slices = Math.Min(maxSlices, (int)(fDegree / 45.0F + 0.5));
			CustomVertex.TransformedTextured[] verts = new CustomVertex.TransformedTextured[maxSlices + 2];
			verts[0] = Vertex(r, cx, cy);
			for (int i = 0; i <= maxSlices; i++)
			{
				double angle = Math.PI / 180.0 * Math.Min(fDegree, 45.0F * i);
				if (i > slices)
					angle = Math.PI / 180.0 * fDegree;
				float x = cx + (float)(Math.Sin(angle) * r.Width / 2.0);
				float y = cy - (float)(Math.Cos(angle) * r.Height / 2.0);
				verts[i + 1] = Vertex(r, x, y);
			}
			m_vertexes.SetData(verts, 0, LockFlags.None);
		}

		private static CustomVertex.TransformedTextured Vertex(Rectangle r, float x, float y)
		{
			CustomVertex.TransformedTextured v = new CustomVertex.TransformedTextured();
			v.X = x;
			v.Y = y;
			v.Z = 1.0f;
			v.Rhw = 1.0f;
			v.Tu = r.Width > 0 ? (x - r.X) / r.Width : 0;
			v.Tv = r.Height > 0 ? (y - r.Y) / r.Height : 0;
			return v;
		}
	}
}
