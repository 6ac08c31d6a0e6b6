/*
 * Shows one string from an XML node in a Direct3D font, fitted to the object's area. The
 * constructor reads font, wrap, text, color, state color, alignment and trimming attributes.
 * Setting Name or resizing raises a flag, and the next RenderClient runs CalRelSize, which stores
 * the fitted string in actualstr, shortening paths through GetDrawPathString or cutting text and
 * appending "...". The Direct3D font is built lazily by VerifyFont from the GDI font and disposed
 * by ReleaseUIResource; drawing and disposal both lock on the object. Color follows the parent's
 * state and a high-contrast setting.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Text;
using System.Xml;

using CommonUIManaged.Engine;
using CommonUIManaged.Utility;

using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for Text.
	/// </summary>
	/// 
	public class Text : UIObject
	{
		protected Microsoft.DirectX.Direct3D.Font m_p3DFont = null;
		protected CommonUIManaged.Engine.Font m_font = null;
		/// <summary>
		/// The string actually drawn: m_szText after fitting.
		/// </summary>
		protected string actualstr;
		protected string m_szText = null;
		protected StringFormat m_sf = new StringFormat();
		private Color m_activeColor = Color.Empty;
		/// <summary>
		/// Set when text or size changes; RenderClient then recomputes actualstr.
		/// </summary>
		private bool bNeedCal = true;
		private bool bWrap = false;
		/// <summary>
		/// Maps parent state names to color resource keys, resolved in CurrentColor.
		/// </summary>
		private ListDictionary m_StateColor;

		/// <summary>
		/// Cleared while BoundingRect measures, so RenderClient skips drawing meanwhile.
		/// </summary>
		private bool mbCanRender = true;

		//resize related methods
		public override void ResizeRelative(ResizeEngine scaler)
		{
			Rectangle org = m_clientRect;
			base.ResizeRelative(scaler);
			// Refit only when text exists and the resize changed the client rectangle.
			if(m_szText!=null && org != m_clientRect)
				bNeedCal = true;
		}
		public override void ResizeSelf(ResizeEngine scaler)
		{
			base.ResizeSelf(scaler);
		}

		/// <summary>
		/// Text領域を調べる。
		/// </summary>
		/// <returns></returns>
		public Rectangle BoundingRect()
		{
			mbCanRender = false;
			Rectangle rect = new Rectangle(0,0,0,0);
			// Refits with bFree false so the font stays alive for the measure below; with no
			// fitted text an empty rectangle is returned.
			CalRelSize(false);

			DrawTextFormat dtf = ConvertFormat(this.m_sf);
			if(actualstr != null && actualstr.Length > 0)
			{
				string szDrawing = actualstr;

				VerifyFont(D3DApp.theApp.theDevice);
				lock(this)
				{
					rect = m_p3DFont.MeasureString(null, szDrawing, dtf, CurrentColor);

				}
			}
			
			mbCanRender = true;

			return rect;
		}

		//### this method pre-computes the display string so we can save it
		private void CalRelSize(bool bFree)
		{
			// Nothing is computed while the item area has no width or height or the device is
			// unavailable, leaving actualstr unchanged.
			Rectangle rcDraw = Rectangle.Empty;

			//このObjectの表示領域を算出する
			if(m_itemRect.Width <= 0 || m_itemRect.Height <= 0)
				return;

			//## This check was bad.  it could crash because the device could still be initializing.
			//## It'll still throw the crash, but hopefully more predictable.
			if(D3DApp.theApp.theDevice == null || D3DApp.theApp.theDevice.Disposed)
				return;

			//The font must be verified before making any calls against it.
			VerifyFont(D3DApp.theApp.theDevice);

			//If the string is path string, don't work follow
			if(m_sf.Trimming == StringTrimming.EllipsisPath)
			{
				// Path trimming always uses the path shortener.
				actualstr = GetDrawPathString(this.m_szText);
				return;
			}else if(m_sf.Trimming == StringTrimming.EllipsisWord)
			{
				// Word trimming tries it too, but a null result (no separators) falls through to
				// plain fitting.
				actualstr = GetDrawPathString(this.m_szText);
				if(actualstr != null)
					return;
			}

			bool bHalfheight = false;
			// Integer division: an area under two font heights counts as one line, e.g. 30 / 16 =
			// 1, so the text is cut on one line even when wrapping is on.
			if(m_itemRect.Height/m_font.DrawingFont.Height < 2)
				bHalfheight = true;

			DrawTextFormat format = ConvertFormat(this.m_sf);

			if(bHalfheight || !bWrap)
			{
				string drawingStr;

				lock(this)
				{
					if(m_p3DFont != null)
						rcDraw = m_p3DFont.MeasureString(null, this.m_szText, format, CurrentColor );
				}

				if(rcDraw == Rectangle.Empty)
					return;

				// Fits when it is at least 4 pixels narrower than the area.
				if(rcDraw.Width < m_itemRect.Width - 4)
				{
					actualstr = this.m_szText;
				}
				else
				{
					//エリアに収まるまで順次idx-1づつ縮めていく。
					drawingStr = this.m_szText;
					// Drops one character from the end of Name per step until it fits; "Holiday
					// photos" fitting as "Holiday ph" then loses three more and becomes
					// "Holiday...". If nothing fits, the loop ends with the first character alone,
					// giving e.g. "H...".
					for(int i = 1;i < Name.Length; i ++)
					{
						drawingStr = this.Name.Substring(0, Name.Length - i);
						rcDraw = m_p3DFont.MeasureString(null, drawingStr, format, CurrentColor );

						if(rcDraw.Width < m_itemRect.Width - 4)
							break;
					}

					if(drawingStr.Length > 3)
					{
						drawingStr = drawingStr.Substring(0, drawingStr.Length - 3);
					}
					actualstr = drawingStr + "...";
				}
			}
			else
			{
				Size size = new Size(0,0);
				size = m_p3DFont.MeasureString(null, " ",format, CurrentColor).Size;
				// Reserve for a last line: 30% of a space's height, rounded up; a 16-pixel space
				// gives 5.
				int spaceSize = (int)System.Math.Ceiling(size.Height*0.3);

				rcDraw = m_p3DFont.MeasureString(null, this.m_szText, format, CurrentColor);

				bool bHalfheight2 = false;
				if(rcDraw.Height/m_font.DrawingFont.Height < 2)
					bHalfheight2 = true;

				// Text shorter than two font lines reserves nothing.
				int dotSpace = bHalfheight2 ? 0: spaceSize;

				// Fits vertically when its height is at most the area height minus the reserve.
				if(rcDraw.Height < m_itemRect.Height - dotSpace + 1)
				{
					bool bWordWrap = ((format & DrawTextFormat.SingleLine)  == DrawTextFormat.SingleLine);
					if(bWordWrap && rcDraw.Width > m_itemRect.Width)
					{
						bool bMaginResolve = (rcDraw.Width <=  m_itemRect.Width);
						int offsetFont = 1;
						while (bMaginResolve == false)
						{
							this.m_p3DFont.Dispose();
							this.m_p3DFont = null;

							Microsoft.DirectX.Direct3D.FontDescription FD = new Microsoft.DirectX.Direct3D.FontDescription();
							FD.FaceName = this.m_font.DrawingFont.Name;
							FD.Quality = Microsoft.DirectX.Direct3D.FontQuality.ClearType;
							FD.Weight = Microsoft.DirectX.Direct3D.FontWeight.Regular;
							if (this.m_font.DrawingFont.Bold == true )
								FD.Weight = Microsoft.DirectX.Direct3D.FontWeight.Bold;
							FD.IsItalic = this.m_font.DrawingFont.Italic;
							FD.Height = (int)(this.m_font.DrawingFont.Height * -0.86) + offsetFont;

							this.m_p3DFont = new Microsoft.DirectX.Direct3D.Font(D3DApp.theApp.theDevice, FD);
							rcDraw = m_p3DFont.MeasureString(null, this.m_szText, format, CurrentColor );
							bMaginResolve = (rcDraw.Width <=  m_itemRect.Width);
							offsetFont++;
						}
					}
					actualstr = this.m_szText;
				}
				else
				{
					//エリアに収まるまで順次idx-1づつ縮めていく。
					string drawingStr = this.m_szText;
					// Drops characters from the end until the wrapped height fits, recomputing the
					// reserve for each shorter candidate.
					for(int i = 1;i < Name.Length; i ++)
					{
						drawingStr = this.Name.Substring(0, Name.Length - i);
						rcDraw = m_p3DFont.MeasureString(null, drawingStr, format, CurrentColor );

						if(rcDraw.Height/m_font.DrawingFont.Height > 2)
							bHalfheight2 = false;
						else 
							bHalfheight2 = true;

						dotSpace = bHalfheight2 ? 0: spaceSize;

						if(rcDraw.Height < m_itemRect.Height - dotSpace + 1)
						{
							break;
						}
					}
					// Three more characters are removed to make room for "...".
					if(drawingStr.Length > 3)
					{
						drawingStr = drawingStr.Substring(0, drawingStr.Length - 3);
					}
					actualstr = drawingStr + "...";
				}
			}
			
			// With bFree the Direct3D font is released after fitting; VerifyFont rebuilds it when
			// it is needed again.
			if(bFree)ReleaseUIResource();
		}

		public string DisplayedText
		{
			get{ return actualstr;}
		}

		public virtual string Name
		{
			get{return m_szText;}
			set
			{
				// Only a non-null value that differs from the current text sets the recompute
				// flag.
				string org = m_szText;
				m_szText = value;
				if(m_szText != null && !m_szText.Equals(org))
					bNeedCal = true;
			}
		}

		public Text(UIObject parent, XmlNode node, int iAssembly)
			:base(parent, node, iAssembly)
		{
			XmlNode attr = node.Attributes.GetNamedItem("font");
			if(attr != null)
			{
				//## FONT MANAGER DO YOU YOUR THING
				m_font = ResourceManager.theResourceManager.GetFont(iAssembly, attr.Value);
			}

			// Wrapping is off unless wrap is true; with NoWrap, ConvertFormat leaves out
			// WordBreak.
			attr = node.Attributes.GetNamedItem("wrap");
			if(attr != null)
			{
				bWrap = XmlConvert.ToBoolean(attr.Value);
				if(!bWrap)
					m_sf.FormatFlags = StringFormatFlags.NoWrap;
			}else
			{
				m_sf.FormatFlags = StringFormatFlags.NoWrap;
			}

			attr = node.Attributes.GetNamedItem("string");
			if(attr != null)
			{
				// The attribute is a resource key; the looked-up string is shown unfitted until
				// the first render.
				m_szText = ResourceManager.theResourceManager.GetString(iAssembly, attr.Value);
				actualstr = m_szText;
			}

			attr = node.Attributes.GetNamedItem("color");
			if(attr != null)
			{
				m_activeColor = ResourceManager.theResourceManager.GetColor(iAssembly, attr.Value);
			}
			if(m_StateColor == null)
			{
				m_StateColor = new ListDictionary();
			}
			
			// State colors keep the raw attribute value as a key, looked up each time CurrentColor
			// is read.
			attr = node.Attributes.GetNamedItem("disabled");
			if(attr != null)
				m_StateColor.Add("disabled",attr.Value);

			attr = node.Attributes.GetNamedItem("normal");
			if(attr != null)
				m_StateColor.Add("normal",attr.Value);

			attr = node.Attributes.GetNamedItem("focus");
			if(attr != null)
				m_StateColor.Add("focus",attr.Value);

			attr = node.Attributes.GetNamedItem("down");
			if(attr != null)
				m_StateColor.Add("down",attr.Value);

			attr = node.Attributes.GetNamedItem("textAlign");
			if(attr != null){
				// Values other than left, right and center leave the default alignment.
				switch (attr.Value)
				{
					case ("left"):
						m_sf.Alignment = StringAlignment.Near;
						break;
					case ("right"):
						m_sf.Alignment = StringAlignment.Far;
						break;
					case ("center"):
						m_sf.Alignment = StringAlignment.Center;
						break;
				}
			}

			attr = node.Attributes.GetNamedItem("paragraphAlign");
			if(attr != null){
				switch (attr.Value)
				{
					case ("left"):
						m_sf.LineAlignment = StringAlignment.Near;
						break;
					case ("right"):
						m_sf.LineAlignment = StringAlignment.Far;
						break;
					case ("center"):
						m_sf.LineAlignment = StringAlignment.Center;
						break;
				}
			}

			attr = node.Attributes.GetNamedItem("path");
			// Trimming defaults to EllipsisCharacter; path="true" selects path shortening and
			// "false" selects EllipsisWord.
			m_sf.Trimming = StringTrimming.EllipsisCharacter ;
			if(attr != null)
			{
				if(XmlConvert.ToBoolean(attr.Value) == true)
					m_sf.Trimming = StringTrimming.EllipsisPath ;
				else
					m_sf.Trimming = StringTrimming.EllipsisWord;
			}

			m_sf.FormatFlags |= StringFormatFlags.LineLimit ;

			this.m_accessibleObject.SetDescription("A Text object");
			this.m_accessibleObject.SetRole(System.Windows.Forms.AccessibleRole.StaticText);
			m_accessibleObject.SetState(System.Windows.Forms.AccessibleStates.ReadOnly);

			RegisterForNavigationMessages();
		}

		protected override void Destroy()
		{
			// Releases the font by ID in the resource manager before disposing the Direct3D font.
			CommonUIManaged.Engine.ResourceManager.theResourceManager[this.Assembly].Font.Release(m_font.ID);
			ReleaseUIResource();

			base.Destroy();
		}
		protected override void ReleaseUIResource()
		{
			lock(this)
			{
				if(m_p3DFont != null)
				{
					m_p3DFont.Dispose();
					m_p3DFont = null;
				}
			}
		}
		public void VerifyFont(Microsoft.DirectX.Direct3D.Device device)
		{
			// Rebuilt only when absent or disposed.
			if((m_p3DFont==null) || m_p3DFont.Disposed)
			{
				Microsoft.DirectX.Direct3D.FontDescription FD = new Microsoft.DirectX.Direct3D.FontDescription();
				FD.FaceName = this.m_font.DrawingFont.Name;
				FD.Quality = Microsoft.DirectX.Direct3D.FontQuality.ClearType;
				FD.Weight = Microsoft.DirectX.Direct3D.FontWeight.Regular;
				if (this.m_font.DrawingFont.Bold == true )
					FD.Weight = Microsoft.DirectX.Direct3D.FontWeight.Bold;
				FD.IsItalic = this.m_font.DrawingFont.Italic;
				// Height is 86% of the GDI font height, negated and truncated; a 20-pixel font
				// gives -17.
				FD.Height = (int)(this.m_font.DrawingFont.Height * -0.86);

				m_p3DFont = new Microsoft.DirectX.Direct3D.Font(device, FD);
			}
		}
		public override void RenderClient(Microsoft.DirectX.Direct3D.Device device)
		{
			if(mbCanRender == false) return;

			// Fitting runs before the visibility check, so hidden text is still fitted.
			if(bNeedCal && m_szText != null)
			{
				CalRelSize(true);
				bNeedCal = false;
			}

			if(m_visible == false) return;

			if(m_szText != null && !m_itemRect.IsEmpty)
			{
				VerifyFont(device);

				Microsoft.DirectX.Direct3D.DrawTextFormat format = ConvertFormat(this.m_sf);
				// Draw failures are discarded and the text is skipped for this frame.
				try{
					lock(this)
					{
						if(m_p3DFont != null)
							m_p3DFont.DrawText(null, actualstr, ClientRect, format, CurrentColor );
					}
				}catch(Exception)
				{
					return;
				}
			}
		}

		//New A/C
		public override void CreateChildren()
		{
			base.CreateChildren();

			if(m_styleNode != null)
			{
				// A font named in the style node replaces the one read by the constructor.
				XmlNode attr = m_styleNode.Attributes.GetNamedItem("font");
				if(attr != null)
				{
					//## FONT MANAGER DO YOU YOUR THING
					m_font = ResourceManager.theResourceManager.GetFont(Assembly, attr.Value);
				}
			}
		}

		//get/set method
		public StringFormat sf
		{
			get{return m_sf;}
		}
		
		public CommonUIManaged.Engine.Font CurrentFont
		{
			get{return m_font;}
		}

		public System.Drawing.Color CurrentColor
		{
			get
			{
				if(UIParent != null)
				{
					// The parent's state name picks a color key; a state with no entry falls back
					// to the "color" attribute value.
					string currstate = UIParent.m_szState;
					string rString = m_StateColor[currstate] as string;
					if(rString != null)
					{
						// Under high contrast "white", white text turns black; under "black",
						// black turns white; other colors pass unchanged.
						System.Drawing.Color retColor = ResourceManager.theResourceManager.GetColor(Assembly, rString);
						//set for high contrast
						if( SettingArgu.General_HighContrast.Equals("white") && retColor == System.Drawing.Color.White)
						{
							retColor = System.Drawing.Color.Black;
						}else if( SettingArgu.General_HighContrast.Equals("black") && retColor == System.Drawing.Color.Black)
						{
							retColor = System.Drawing.Color.White;
						}

						return retColor;
					}
				}
				//## HIGH CONTRAST
				System.Drawing.Color retActiveColor = this.m_activeColor;

				// Same swap for the default color, which stays Color.Empty when no color attribute
				// was given.
				if( SettingArgu.General_HighContrast.Equals("white") && retActiveColor == System.Drawing.Color.White)
				{
					retActiveColor = System.Drawing.Color.Black;
				}else if( SettingArgu.General_HighContrast.Equals("black") && retActiveColor == System.Drawing.Color.Black)
				{
					retActiveColor = System.Drawing.Color.White;
				}
			
				return retActiveColor;
			}
		}
		public int FontHeight
		{
			get
			{
				// Zero when no font was set.
				if(m_font == null) return 0;
				return m_font.DrawingFont.Height;
			}
		}	

		public override bool CanReceiveFocus()
		{
			return false;
		}

		#region "String path func"
		private string GetDrawPathString(string pathString)
		{
			System.Drawing.Font gdiFont = this.m_font.DrawingFont;

			// Empty or null gives "", and a string that already fits is returned as is.
			if(pathString == "" || pathString == null) return "";

			if(CheckFillString(pathString))
				return pathString;

			StringBuilder sb = new StringBuilder(pathString);
			// Splits on backslash, slash and '>'.
			System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"\\|/|>");
			System.Text.RegularExpressions.MatchCollection mc = reg.Matches(pathString);
			string[] s = reg.Split(pathString);

			// With no separator, path trimming keeps the whole string and word trimming returns
			// null so CalRelSize falls back.
			if(mc.Count == 0)
			{
				if(m_sf.Trimming == StringTrimming.EllipsisPath)
					return pathString;
				else if(m_sf.Trimming == StringTrimming.EllipsisWord)
					return null;
			}

			string symbol = "";
			// After a slash the marker is that slash plus "..."; after '>' it stays empty.
			// moveBase is where the marker ends.
			if(mc[0].Value.Equals(@"\") || mc[0].Value.Equals("/"))
				symbol = @mc[0].Value + "...";
			
			int moveBase = s[0].Length+ symbol.Length;
			string dot = "...";

			if(mc[0].Value.Equals(">"))
			{
				// If the second segment fits alone, three-character chunks are cut from the end of
				// the first segment until the string fits, then three more are replaced by "...".
				if(CheckFillString(s[1]))
				{
					int i = 3;
					do
					{
						sb.Remove(s[0].Length - i, 3);
						i += 3;
					}while(!CheckFillString(sb.ToString()));
					sb.Remove(s[0].Length - i, 3);
					sb.Insert(s[0].Length - i, dot);
				}
				else
				{
					// Otherwise the first segment is dropped and the end cut.
					sb.Remove(0, s[0].Length);
					sb.Insert(0, symbol);
						
					if(!CheckFillString(sb.ToString()))
					{
						do
						{
							sb.Remove(sb.Length - 3, 3);
						}while(!CheckFillString(sb.ToString()));
						sb.Remove(sb.Length - 3, 3);
						sb.Insert(sb.Length, dot);
					}
				}

				return sb.ToString();
			}

			// Puts the marker after the first segment: "C:\Users\me\file.txt" becomes
			// "C:\...\Users\me\file.txt".
			sb.Insert(s[0].Length, symbol);

			for(int i = 1; i < s.GetLength(0) - 1; i++)
			{
				// Middle segments are removed one at a time after the marker, e.g. giving
				// "C:\...\me\file.txt", and the first result that fits is returned; the last
				// segment is never removed here.
				sb.Remove(moveBase, s[i].Length + 1);
				if(CheckFillString(sb.ToString()))
				{
					return sb.ToString();
				}
			}

			// 余計な記号を取り除く
			if(!CheckFillString(s[1]))
				sb.Remove(s[0].Length, symbol.Length);

			// When the second original segment would not fit alone the marker was just removed;
			// then the end is cut three characters at a time until it fits, and three more are
			// replaced with "...".
			if(!CheckFillString(sb.ToString()))
			{
				do
				{
					sb.Remove(sb.Length - 3, 3);
				}while(!CheckFillString(sb.ToString()));
				sb.Remove(sb.Length - 3, 3);
				sb.Insert(sb.Length, dot);
			}
			return sb.ToString();
		}

		private bool CheckFillString(string drawString)
		{
			DrawTextFormat format = ConvertFormat(this.m_sf);
			VerifyFont(D3DApp.theApp.theDevice);
			Rectangle rcDraw = m_p3DFont.MeasureString(null, drawString, format, this.CurrentColor);
			// Fits only with 40 pixels to spare in the client width.
			return (this.m_clientRect.Width >= rcDraw.Width + 40 );
		}
		#endregion

		#region "StringForamt to Direct3D::TextFormat func"
		protected Microsoft.DirectX.Direct3D.DrawTextFormat ConvertFormat(StringFormat sf)
		{
			// Vertically centered except for the object with ID "tooltip.tip", which is
			// top-aligned.
			DrawTextFormat retDTF;
			//Set Text.Center/Left/Right
			if(this.ID.Equals("tooltip.tip") )//W-Header Button用
				retDTF = Microsoft.DirectX.Direct3D.DrawTextFormat.Top; //Setting
			else
				retDTF = Microsoft.DirectX.Direct3D.DrawTextFormat.VerticalCenter; //Setting

			// Without NoWrap, words break onto new lines.
			if( ((int)sf.FormatFlags & (int)System.Drawing.StringFormatFlags.NoWrap) != (int)System.Drawing.StringFormatFlags.NoWrap)
				retDTF |= (Microsoft.DirectX.Direct3D.DrawTextFormat.WordBreak); //Wrap words

			// Near alignment adds no flag, leaving the default left alignment.
			if(sf.Alignment == StringAlignment.Center)
				retDTF |= Microsoft.DirectX.Direct3D.DrawTextFormat.Center;
			else if(sf.Alignment == StringAlignment.Far)
				retDTF |= Microsoft.DirectX.Direct3D.DrawTextFormat.Right;

			return retDTF;
		}
		#endregion
	}

}
