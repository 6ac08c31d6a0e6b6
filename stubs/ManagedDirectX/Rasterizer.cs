// Stands in for Managed DirectX (Direct3D's fixed-function rasteriser): draws screen-space (transformed) primitives into
// the device's back buffer with GDI+: textured ones through an affine map of the texture, coloured ones as filled
// polygons; colour and alpha follow texture stage 0 (texture, diffuse colour, texture factor) and the alpha blend state.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Microsoft.DirectX.Direct3D
{
	internal static class Rasterizer
	{
		private struct Vertex
		{
			public float X, Y, U, V;
			public int Color;
		}

		// A channel's value as scale * texture + offset (texture sampled in 0..1).
		private struct Term
		{
			public float Scale, Offset;
			public Term(float scale, float offset) { Scale = scale; Offset = offset; }
		}

		internal static void Draw(Device device, PrimitiveType type, Array data, int start, int count)
		{
			Vertex[] verts = ReadVertices(data, out bool hasColor, out bool hasTexture);
			List<int[]> shapes = Shapes(type, verts.Length, start, count);
			if (shapes.Count == 0)
				return;
			Texture texture = hasTexture ? device.Texture0 : null;
			if (texture != null && (texture.Disposed || texture.Image == null))
				texture = null;
			device.Paint(g =>
			{
				RenderStates rs = device.RenderState;
				// Any blending other than One/Zero draws as plain alpha-over here; Direct3D
				// applies the actual SourceBlend and DestinationBlend factors, such as additive
				// blending.
				g.CompositingMode = rs.AlphaBlendEnable && !(rs.SourceBlend == Blend.One && rs.DestinationBlend == Blend.Zero)
					? CompositingMode.SourceOver : CompositingMode.SourceCopy;
				g.SmoothingMode = SmoothingMode.None;
				g.PixelOffsetMode = PixelOffsetMode.Half;
				foreach (int[] shape in shapes)
				{
					if (texture != null)
						DrawTextured(g, device, shape, verts, texture.Image, hasColor, g.CompositingMode == CompositingMode.SourceCopy);
					else
						Fill(g, device, shape, verts, hasColor, g.CompositingMode == CompositingMode.SourceCopy);
				}
			});
		}

		private static Vertex[] ReadVertices(Array data, out bool hasColor, out bool hasTexture)
		{
			Vertex[] verts = new Vertex[data.Length];
			hasColor = true;
			hasTexture = true;
			if (data is CustomVertex.TransformedColoredTextured[] tct)
			{
				for (int i = 0; i < tct.Length; i++)
					verts[i] = new Vertex { X = tct[i].X, Y = tct[i].Y, U = tct[i].Tu, V = tct[i].Tv, Color = tct[i].Color };
			}
			else if (data is CustomVertex.TransformedColored[] tc)
			{
				hasTexture = false;
				for (int i = 0; i < tc.Length; i++)
					verts[i] = new Vertex { X = tc[i].X, Y = tc[i].Y, Color = tc[i].Color };
			}
			else if (data is CustomVertex.TransformedTextured[] tt)
			{
				hasColor = false;
				for (int i = 0; i < tt.Length; i++)
					verts[i] = new Vertex { X = tt[i].X, Y = tt[i].Y, U = tt[i].Tu, V = tt[i].Tv, Color = -1 };
			}
			else
				throw new InvalidCallException("Vertices of type " + data.GetType().GetElementType().Name + " are not screen-space vertices.");
			return verts;
		}

		// The outlines to draw: a strip or fan drawn as one polygon (its triangles share one texture mapping), a list
		// triangle by triangle.
		private static List<int[]> Shapes(PrimitiveType type, int length, int start, int count)
		{
			List<int[]> shapes = new List<int[]>();
			if (count <= 0)
				return shapes;
			switch (type)
			{
				case PrimitiveType.TriangleList:
					for (int t = 0; t < count && start + 3 * t + 2 < length; t++)
						shapes.Add(new[] { start + 3 * t, start + 3 * t + 1, start + 3 * t + 2 });
					break;
				case PrimitiveType.TriangleStrip:
				{
					int n = Math.Min(count + 2, length - start);
					if (n < 3) break;
					List<int> outline = new List<int>();
					for (int i = 0; i < n; i += 2) outline.Add(start + i);
					for (int i = (n - 1) % 2 == 1 ? n - 1 : n - 2; i >= 1; i -= 2) outline.Add(start + i);
					shapes.Add(outline.ToArray());
					break;
				}
				case PrimitiveType.TriangleFan:
				{
					int n = Math.Min(count + 2, length - start);
					if (n < 3) break;
					int[] outline = new int[n];
					for (int i = 0; i < n; i++) outline[i] = start + i;
					shapes.Add(outline);
					break;
				}
				default:
					// Point and line primitives, which Direct3D draws, throw here.
					throw new InvalidCallException("Only triangles are drawn.");
			}
			return shapes;
		}

		private static PointF[] Outline(int[] shape, Vertex[] verts)
		{
			PointF[] pts = new PointF[shape.Length];
			for (int i = 0; i < shape.Length; i++)
				pts[i] = new PointF(verts[shape[i]].X, verts[shape[i]].Y);
			return pts;
		}

		// Whether the outline is an axis-aligned rectangle (clipping to a rectangle is much cheaper than to a path).
		private static bool IsRectangle(PointF[] pts, out RectangleF box)
		{
			float l = float.MaxValue, t = float.MaxValue, r = float.MinValue, b = float.MinValue;
			foreach (PointF p in pts)
			{
				l = Math.Min(l, p.X); t = Math.Min(t, p.Y); r = Math.Max(r, p.X); b = Math.Max(b, p.Y);
			}
			box = RectangleF.FromLTRB(l, t, r, b);
			if (pts.Length != 4)
				return false;
			foreach (PointF p in pts)
				if ((p.X != l && p.X != r) || (p.Y != t && p.Y != b))
					return false;
			return true;
		}

		private static Color Average(int[] shape, Vertex[] verts)
		{
			int a = 0, r = 0, g = 0, b = 0;
			foreach (int i in shape)
			{
				Color c = Color.FromArgb(verts[i].Color);
				a += c.A; r += c.R; g += c.G; b += c.B;
			}
			int n = shape.Length;
			return Color.FromArgb(a / n, r / n, g / n, b / n);
		}

		// Texture stage 0 of one channel: the value as a term of the texture, given the diffuse and texture factor values.
		private static Term Stage(TextureOperation op, TextureArgument arg1, TextureArgument arg2, float diffuse, float diffuseAlpha, float factor, float factorAlpha)
		{
			Term a = Argument(arg1, diffuse, factor), b = Argument(arg2, diffuse, factor);
			switch (op)
			{
				case TextureOperation.Disable: return new Term(0, diffuse);
				case TextureOperation.SelectArg1: return a;
				case TextureOperation.SelectArg2: return b;
				case TextureOperation.Modulate2X: return Scale(Multiply(a, b), 2);
				case TextureOperation.Modulate4X: return Scale(Multiply(a, b), 4);
				case TextureOperation.Add: return new Term(a.Scale + b.Scale, a.Offset + b.Offset);
				case TextureOperation.BlendDiffuseAlpha: return Lerp(a, b, diffuseAlpha);
				case TextureOperation.BlendFactorAlpha: return Lerp(a, b, factorAlpha);
				// Operations not listed above, such as Subtract or AddSigned, act as Modulate
				// here, not as Direct3D defines them.
				default: return Multiply(a, b);
			}
		}

		private static Term Argument(TextureArgument arg, float diffuse, float factor)
		{
			switch (arg)
			{
				case TextureArgument.Texture: return new Term(1, 0);
				case TextureArgument.TFactor: return new Term(0, factor);
				default: return new Term(0, diffuse);
			}
		}

		private static Term Multiply(Term a, Term b)
		{
			if (a.Scale == 0) return new Term(b.Scale * a.Offset, b.Offset * a.Offset);
			if (b.Scale == 0) return new Term(a.Scale * b.Offset, a.Offset * b.Offset);
			return new Term(a.Scale * b.Scale, a.Offset * b.Offset);
		}

		private static Term Scale(Term a, float k) { return new Term(a.Scale * k, a.Offset * k); }

		private static Term Lerp(Term a, Term b, float t)
		{
			return new Term(a.Scale * t + b.Scale * (1 - t), a.Offset * t + b.Offset * (1 - t));
		}

		// The colour matrix that turns the texture's pixels into stage 0's output for the given diffuse colour.
		private static ColorMatrix StageMatrix(Device device, Color diffuse, bool opaque)
		{
			TextureState ts = device.TextureState[0];
			Color factor = Color.FromArgb(device.RenderState.TextureFactor);
			float da = diffuse.A / 255f;
			float[] d = { diffuse.R / 255f, diffuse.G / 255f, diffuse.B / 255f, da };
			float[] f = { factor.R / 255f, factor.G / 255f, factor.B / 255f, factor.A / 255f };
			ColorMatrix m = new ColorMatrix(new float[5][] { new float[5], new float[5], new float[5], new float[5], new float[5] });
			for (int c = 0; c < 4; c++)
			{
				Term t = c < 3
					? Stage(ts.ColorOperation, ts.ColorArgument1, ts.ColorArgument2, d[c], da, f[c], f[3])
					: Stage(ts.AlphaOperation, ts.AlphaArgument1, ts.AlphaArgument2, d[c], da, f[c], f[3]);
				m[c, c] = t.Scale;
				m[4, c] = t.Offset;
			}
			if (opaque)
			{
				m[3, 3] = 0;
				m[4, 3] = 1;
			}
			m[4, 4] = 1;
			return m;
		}

		private static bool IsIdentity(ColorMatrix m)
		{
			for (int c = 0; c < 4; c++)
				if (m[c, c] != 1 || m[4, c] != 0)
					return false;
			return true;
		}

		// The colour stage 0 gives where the texture is white (drawing without a texture).
		private static Color StageColor(Device device, Color diffuse, bool opaque)
		{
			ColorMatrix m = StageMatrix(device, diffuse, opaque);
			int[] v = new int[4];
			for (int c = 0; c < 4; c++)
				v[c] = (int)Math.Round(255 * Math.Max(0f, Math.Min(1f, m[c, c] + m[4, c])));
			return Color.FromArgb(v[3], v[0], v[1], v[2]);
		}

		private static void Fill(Graphics g, Device device, int[] shape, Vertex[] verts, bool hasColor, bool opaque)
		{
			PointF[] pts = Outline(shape, verts);
			Color[] colors = new Color[shape.Length];
			bool same = true;
			for (int i = 0; i < shape.Length; i++)
			{
				colors[i] = StageColor(device, hasColor ? Color.FromArgb(verts[shape[i]].Color) : Color.White, opaque);
				same &= colors[i] == colors[0];
			}
			if (same)
			{
				using (SolidBrush brush = new SolidBrush(colors[0]))
					g.FillPolygon(brush, pts);
				return;
			}
			using (PathGradientBrush brush = new PathGradientBrush(pts))
			{
				brush.SurroundColors = colors;
				// Vertex colours blend from the outline towards their average at the centre, not
				// by Direct3D's linear interpolation across each triangle.
				brush.CenterColor = StageColor(device, Average(shape, verts), opaque);
				g.FillPolygon(brush, pts);
			}
		}

		private static void DrawTextured(Graphics g, Device device, int[] shape, Vertex[] verts, Bitmap image, bool hasColor, bool opaque)
		{
			// The affine map from texture pixels to the screen, from the first triangle; Direct3D puts pixel centres on
			// whole coordinates, GDI+ (PixelOffsetMode.Half) half a pixel further.
			Vertex p0 = verts[shape[0]], p1 = verts[shape[1]], p2 = verts[shape[2]];
			float w = image.Width, h = image.Height;
			double u1 = (p1.U - p0.U) * w, v1 = (p1.V - p0.V) * h, u2 = (p2.U - p0.U) * w, v2 = (p2.V - p0.V) * h;
			double det = u1 * v2 - u2 * v1;
			if (Math.Abs(det) < 1e-9)
			{
				Fill(g, device, shape, verts, hasColor, opaque);
				return;
			}
			double x1 = p1.X - p0.X, y1 = p1.Y - p0.Y, x2 = p2.X - p0.X, y2 = p2.Y - p0.Y;
			// screen = origin + a * tu + b * tv, tu/tv in texture pixels
			double ax = (x1 * v2 - x2 * v1) / det, ay = (y1 * v2 - y2 * v1) / det;
			double bx = (x2 * u1 - x1 * u2) / det, by = (y2 * u1 - y1 * u2) / det;
			double ox = p0.X + 0.5 - (ax * p0.U * w + bx * p0.V * h), oy = p0.Y + 0.5 - (ay * p0.U * w + by * p0.V * h);
			PointF[] dest =
			{
				new PointF((float)ox, (float)oy),
				new PointF((float)(ox + ax * w), (float)(oy + ay * w)),
				new PointF((float)(ox + bx * h), (float)(oy + by * h)),
			};
			// One averaged diffuse colour tints the whole textured shape, whereas Direct3D's
			// default Gouraud shading interpolates it per pixel.
			Color diffuse = hasColor ? Average(shape, verts) : Color.White;
			Sampler sampler = device.SamplerState[0];
			using (GraphicsPath path = new GraphicsPath())
			using (ImageAttributes attr = new ImageAttributes())
			{
				PointF[] outline = Outline(shape, verts);
				GraphicsState saved = g.Save();
				RectangleF box;
				if (IsRectangle(outline, out box))
					g.SetClip(box, CombineMode.Intersect);
				else
				{
					path.AddPolygon(outline);
					g.SetClip(path, CombineMode.Intersect);
				}
				// Any filter other than point on both magnification and minification becomes
				// bilinear here, with no mipmapping or anisotropic filtering as in Direct3D.
				g.InterpolationMode = sampler.MagFilter == TextureFilter.Point && sampler.MinFilter == TextureFilter.Point
					? InterpolationMode.NearestNeighbor : InterpolationMode.Bilinear;
				// The texture always tiles, whereas Direct3D honours the sampler's address mode,
				// such as clamp or mirror.
				attr.SetWrapMode(WrapMode.Tile);
				ColorMatrix matrix = StageMatrix(device, diffuse, opaque);
				if (!IsIdentity(matrix))
					attr.SetColorMatrix(matrix);
				// libgdiplus fades a stretched image's outer half texel to transparent whatever the wrap mode: an image
				// stretched to twice its size or more is sampled between its outer texel centres
				RectangleF source = new RectangleF(0, 0, w, h);
				if (w > 1 && h > 1 && Math.Abs(ax) + Math.Abs(ay) >= 2 && Math.Abs(bx) + Math.Abs(by) >= 2)
					source = new RectangleF(0.5f, 0.5f, w - 1, h - 1);
				g.DrawImage(image, dest, source, GraphicsUnit.Pixel, attr);
				g.Restore(saved);
			}
		}
	}
}
