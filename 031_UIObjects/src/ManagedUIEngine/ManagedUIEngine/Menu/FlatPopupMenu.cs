/*
 * An owner-drawn popup menu: text is measured with both the normal and hover fonts, each item is
 * laid out in a vertical stack, and the window is then sized to fit and placed around an anchor
 * point m_ptBase according to the x and y alignment. RepositionMenuItems drives layout and calls
 * AdjustMenuSize before it widens every item to the final menu width, so that order matters.
 * DrawMenu paints the background, border and each item, with a bitmap from the skin archive behind
 * the hovered one. CreatePopupMenu builds or reuses a child FlatPopupMenu, copies colors, fonts
 * and alignment into it, and anchors it at this menu's right edge beside the current item.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib.Zip;
using System.IO;

using CommonUIManaged.Utility;
using CommonUIManaged.Engine;

namespace MenuControls
{
    /// <summary>
    /// This type of menu is a traditional popup menu.
    /// </summary>
	public partial class FlatPopupMenu:FlatMenu
	{
        /// <summary>
        /// Anchor point in the Parent's client coordinates; AdjustMenuSize places the menu around
        /// it according to m_xAlign and m_yAlign, and CreatePopupMenu sets it for submenus.
        /// </summary>
        protected Point m_ptBase;
        protected FlatMenuAlignment m_xAlign = FlatMenuAlignment.LeftAlign;
        protected FlatMenuAlignment m_yAlign = FlatMenuAlignment.TopAlign;

		public FlatPopupMenu():base()
		{
            alwaysShowPopup = true;
            isPopupStyleMenu = true;

            MenuTimerInterval = 300;

            this.Size = new Size(80, 10);
            this.Visible = false;

            BackGradientColor = Color.FromArgb( 25, 31, 47 );

            // The highlight image is read from the skin archive once per menu instance and is
            // later stretched behind the hovered item in DrawMenuItem; the archive is closed once
            // the bitmap has been created.
            string szFileName = CommonUIManaged.Utility.SettingArgu.BuildSetting_InstallDir + "\\skin\\DMX.skn";
            ZipFile z = new ZipFile(szFileName);
            ZipEntry entry = z.GetEntry("Images/menu/MenuBtnFocus.png");
            MemoryStream streamSelect = z.GetDecompressedFile(entry);
            selectBMP = (Bitmap)Image.FromStream(streamSelect);
            entry = null;
            z.Close();
		}

        public void TrackPopupMenu(Control parent, int x, int y)
        {
            // Left and top alignment make (x, y) the menu's top-left corner, less one pixel in
            // each direction (see AdjustMenuSize).
            TrackPopupMenu( parent, FlatMenuAlignment.LeftAlign, FlatMenuAlignment.TopAlign, x, y );
        }

        /// <summary>
        /// The menu disposes itself when hidden and clears the static thePopMenu reference, so a
        /// hidden instance is not shown again and a new one has to be created.
        /// </summary>
        public override void HideTheMenu()
        {
            base.HideTheMenu();
            Dispose(true);
            thePopMenu    = null;
        }

        
        Bitmap selectBMP = null;

        protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		/// <summary>
		/// Grows the measured text box into the item box; for example (20, 4, 40, 14) becomes (17,
		/// 2, 47, 18).
		/// </summary>
		void AdjustMenuItemRect( ref Rectangle rect )
		{
			rect.Y -= 2;
			rect.Height += 4;
			rect.X -= 3;
			rect.Width += 7;
		}

		void AdjustMenuSize()
		{
            // An empty menu keeps its current size and location.
            if ( MenuItems.Count == 0 )
            {
                return;
            }

			int width = 80;
            // A submenu of a non-popup menu is at least 10 px wider than the item it drops from.
            if (ParentMenu != null && ParentMenu.IsPopupMenu == false)
            {
                width = Math.Max(width, ParentMenuItem.ClientRectangle.Width + 10);
            }
			int height = 0;

			int xMargin = 9;
			int yMargin = 4;

			bool bHasChild = false;

			// Leaves room for the check/radio column left of the text: 9 + 15 + 3 = 27 px of
			// margin.
			if ( HasCheckOrRadioItems() )
			{
				xMargin += checkAreaWidth + 3;
			}

			for ( int i = 0; i < MenuItems.Count; i++ )
			{
				FlatMenuItem item = MenuItems.GetAt(i);
				
				// Width comes from the widest item plus margin; for example a 60 px item with the
				// 9 px margin gives 69, or 87 with a check column.
				width = Math.Max( width, item.ClientRectangle.Width + xMargin );

				if ( item.MenuItems.Count > 0 )
				{
					bHasChild = true;
				}

				// Height is the lowest item bottom rather than a sum, because RepositionMenuItems
				// has already stacked the items.
				height = Math.Max( height, item.ClientRectangle.Bottom );
			}
            
            // Extra width for the submenu arrow drawn by DrawSubMenuArrow.
            if (bHasChild) 
            {
                width += 10;
            }

			height += yMargin;

			// Location is only recalculated when the size changes, so a menu whose size is
			// unchanged keeps its current position.
			if (ClientRectangle.Width != width || ClientRectangle.Height != height)
			{
				Size = new Size( width, height );

				int x = m_ptBase.X;
				int y = m_ptBase.Y;

				// For example, with an anchor X of 100 and width 80: left gives 99, center gives
				// 60 and right gives 21; the vertical switch works the same way with the height.
				switch (m_xAlign)
				{
					case FlatMenuAlignment.LeftAlign:
						x = m_ptBase.X - 1;
						break;
					case FlatMenuAlignment.CenterAlign:
						x = m_ptBase.X - ClientRectangle.Width / 2;
						break;
					case FlatMenuAlignment.RightAlign:
						x = m_ptBase.X - ClientRectangle.Width + 1;
						break;
				}

				switch (m_yAlign)
				{
					case FlatMenuAlignment.TopAlign:
						y = m_ptBase.Y - 1;
						break;
					case FlatMenuAlignment.VCenterAlign:
						y = m_ptBase.Y - ClientRectangle.Height / 2;
						break;
					case FlatMenuAlignment.BottomAlign:
						y = m_ptBase.Y - ClientRectangle.Height + 1;
						break;
				}

				Location = new Point( x, y );
			}

            // A second pass keeps the menu inside the Parent's client area; Parent must be set by
            // this point.
            bool bAdjustAgain = false;
            Rectangle rc = ClientRectangle;
            Rectangle pc = Parent.ClientRectangle;

            // Going through screen coordinates gives the menu's rectangle in the Parent's
            // coordinates, the same space as pc and Location.
            rc = RectangleToScreen(rc);
            rc = Parent.RectangleToClient(rc);
            Point pt = new Point(rc.Left, rc.Top);

            // On right overflow a submenu flips to the left of its parent menu, overlapping it by
            // one pixel; a top-level popup is pushed flush against the right edge.
            if( rc.Right > pc.Right ) 
            {
                FlatMenu parentMenu = ParentMenu;
                if (parentMenu != null)
                {
                    pt.X = parentMenu.Location.X - rc.Width + 1;
                }
                else
                {
                    pt.X = pc.Right - rc.Width;
                }

                bAdjustAgain = true;
            } 
            // On bottom overflow the menu is moved up until its bottom meets the Parent's bottom.
            if( rc.Bottom > pc.Bottom ) 
            {
                pt.Y = pc.Bottom - rc.Height;
                bAdjustAgain = true;
            }

            if (bAdjustAgain)
            {
                Location = pt;
            }
		}

		void DrawMenuItemTextR(Graphics g, string text, System.Drawing.Font font, Color color, Rectangle r)
		{
			using ( Brush brush = new SolidBrush( color ) )
			{
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Near;
				sf.LineAlignment = StringAlignment.Center;
                // Text starts 3 px in from the item box and is centered vertically.
                Rectangle itemR = new Rectangle(r.X + 3, r.Y, r.Width, r.Height);

                g.DrawString(text, font, brush, itemR, sf);
			}
		}
		void DrawMenuItem( Graphics g, FlatMenuItem item )
		{
			// Items narrower than 2 px are skipped.
			if ( item.ClientRectangle.Width < 2 ) return;

			if ( item.Style == FlatMenuItemStyle.Separator )
			{
				// A separator is a single horizontal line across the middle of its 3 px box.
				int y = (item.ClientRectangle.Top + item.ClientRectangle.Bottom) / 2;
				int left  = item.ClientRectangle.Left;
				int right = item.ClientRectangle.Right - 1;

				DrawSeparator( g, SeparatorColor, left, y, right, y );

				return;
			}

            Color color = this.TextColor; //default text color
			if ( !item.Enabled )
			{
				color = this.DisabledTextColor;
			}

			// The hovered item's highlight bitmap is stretched across the full menu width, not
			// just the item box.
			if ( currMenuItem == item )
			{
                Rectangle itemR = item.ClientRectangle;
                itemR.Width = this.ClientRectangle.Width;
                itemR.X = this.ClientRectangle.Left;

                g.DrawImage(this.selectBMP, itemR);
				DrawMenuItemTextR( g, item.Text, HoverFont, HoverTextColor, item.ClientRectangle );

				if ( item.MenuItems.Count > 0 )
				{
					DrawSubMenuArrow( g, item, HoverTextColor );
				}
			}
			else
			{
				DrawMenuItemTextR( g, item.Text, Font, color, item.ClientRectangle );

                if (item.MenuItems.Count > 0)
				{
					DrawSubMenuArrow( g, item, color );
				}
			}

			// The check and radio marks use the normal or disabled color, even for the hovered
			// item.
			if ( item.Style == FlatMenuItemStyle.Check )
			{
				DrawCheck( g, color, item );
			
			} else if ( item.Style == FlatMenuItemStyle.Radio )
			{
				DrawRadio( g, color, item );
			}
		}

        void DrawPartialLine( Graphics g )
        {
        }

		void DrawSubMenuArrow( Graphics g, FlatMenuItem item, Color color )
		{
			// Three short strokes form a small right-pointing arrow whose base is 8 px in from the
			// item's right edge, centered vertically.
			int x = item.ClientRectangle.Right - 8;
			int y = item.ClientRectangle.Top + item.ClientRectangle.Height / 2 - 2;

			Pen pen = new Pen( color, 0 );

            try
            {
                g.DrawLine(pen, x, y, x, y + 4);
                g.DrawLine(pen, x + 1, y + 1, x + 1, y + 3);
                g.DrawLine(pen, x + 2, y + 2, x + 1, y + 2);
            }
            finally
            {
                if (pen != null) pen.Dispose();
            }
		}

		void DrawCheck( Graphics g, Color color, FlatMenuItem item )
		{
			// The mark sits in the check column to the left of the item text and is drawn only
			// when the item is Checked.
			int x = item.ClientRectangle.X - checkAreaWidth - 3;
			int y = item.ClientRectangle.Y + item.ClientRectangle.Height / 2 - 5;
			Rectangle rect = new Rectangle( x, y, 11, 11 );

			Pen pen = new Pen( color, 0 );

            try
            {
                if (item.Checked)
                {
                    // Anti-aliasing is switched on only for the two tick strokes and then restored
                    // for later drawing.
                    SmoothingMode prevMode = g.SmoothingMode;
                    g.SmoothingMode = SmoothingMode.AntiAlias;

                    g.DrawLine(pen, x + 2, y + 7, x + 4, y + 9);
                    g.DrawLine(pen, x + 4, y + 9, x + 9, y + 4);

                    g.SmoothingMode = prevMode;
                }
            }
            finally
            {
                if (pen != null) pen.Dispose();
            }
		}
		void DrawRadio( Graphics g, Color color, FlatMenuItem item )
		{
			// The radio mark is a 5×5 filled square, drawn only when item.Radio is set.
			if ( !item.Radio ) return;

			int x = item.ClientRectangle.X - checkAreaWidth/2 - 2 - 5;
			int y = item.ClientRectangle.Y + item.ClientRectangle.Height / 2 - 2;
			Rectangle rect = new Rectangle( x, y, 5, 5 );
            
            Brush brush = new SolidBrush( color );

            try
            {
                g.FillRectangle(brush, rect);
            }
            finally
            {
                if (brush != null) brush.Dispose();
            }
		}

        bool IsMouseNearSubMenuArrow( int x, int y )
		{
			// Only a hovered item that has children can open a submenu from here; the hit area is
			// its rightmost 15 px.
			if ( currMenuItem == null || currMenuItem.MenuItems.Count == 0 )
			{
				return false;
			}

			int arrowAreaWidth = 15;

			Rectangle rect = currMenuItem.ClientRectangle; 

			if ( rect.Width < arrowAreaWidth ) return false;

			rect.X = rect.Right - arrowAreaWidth;
			rect.Width = arrowAreaWidth;

			if ( rect.Contains( x, y ) ) {return true;}

			return false;
		}
		

        bool HasCheckOrRadioItems()
        {
            return FlatMenu.HasCheckOrRadioItems(MenuItems);
        }

		protected override void DrawMenu( Graphics g )
		{
			DrawBackground( g, this.ClientRectangle, BackGradientColor );

			if ( EnableBorderDrawing )
			{
				DrawBorder( g, ClientRectangle, this.BorderColor );
			}

            if (ParentMenu != null && ParentMenu.IsPopupMenu == false)
            {
			    DrawPartialLine( g );
            }
         
			for ( int i = 0; i < MenuItems.Count; i++ )
			{
				FlatMenuItem item = MenuItems.GetAt(i);

				DrawMenuItem( g, item );
			}
		}

		/// <summary>
		/// Items are measured with both fonts and the larger size is kept, so switching to
		/// HoverFont on hover never overflows the item box.
		/// </summary>
		protected override void RepositionMenuItems(Graphics g)
		{
			int x = LeftMargin;
			int y = TopMargin;


			if ( HasCheckOrRadioItems() )
			{
				x += checkAreaWidth + 3;
			}

			for ( int i = 0; i < MenuItems.Count; i++ )
			{
				FlatMenuItem item = MenuItems.GetAt(i);

				string text = item.Text;
				// Empty text is measured as a space so the item still gets a line height.
				if ( text == string.Empty ) text = " ";

				SizeF size1 = g.MeasureString( text, this.Font );
				SizeF size2 = g.MeasureString( text, this.HoverFont );
				Rectangle rect = new Rectangle( x, y, 
						(int)(Math.Max( size1.Width, size2.Width )  + 0.5), 
						(int)(Math.Max( size1.Height, size2.Height ) + 0.5) );

				AdjustMenuItemRect( ref rect );

				// A separator is pulled up by half the item spacing, made 3 px tall, and advances
				// y by only its own height, with no spacing after it.
				if ( item.Style == FlatMenuItemStyle.Separator )
				{
					rect.Offset( 0, -MenuItemSpacing / 2 );
					rect.Height = 3;
				}

				item.ClientRectangle = rect;

				if ( item.Style == FlatMenuItemStyle.Separator )
				{
					y += rect.Height;
				}
				else
				{
					y += MenuItemSpacing + rect.Height;
				}
			}
            
			// Sizing has to happen before the widening loop below, which reads the final
			// ClientRectangle.Width.
			AdjustMenuSize();

			for ( int i = 0; i < MenuItems.Count; i++ )
			{
				FlatMenuItem item = MenuItems.GetAt(i);

				Rectangle rect = item.ClientRectangle;
				// Every item then runs to 4 px short of the menu's right edge, which places the
				// submenu arrow and the arrow hit area.
				rect.Width = ClientRectangle.Width - rect.X - 4;
				item.ClientRectangle = rect;
			}
		}

		protected override void CreatePopupMenu()
		{
			// The existing popup is reused; its styling is copied again on every call so it
			// follows this menu's current settings.
			if ( popupMenu == null )
			{
				popupMenu = new FlatPopupMenu();
			}

			popupMenu.BackGradientColor = BackGradientColor;
			popupMenu.BorderColor		= BorderColor;
			popupMenu.SeparatorColor	= SeparatorColor;
			popupMenu.TextColor			= TextColor;
            popupMenu.HoverBackGradientColor = HoverBackGradientColor;
			popupMenu.HoverBorderColor	= HoverBorderColor;
			popupMenu.HoverTextColor	= HoverTextColor;
			popupMenu.DisabledTextColor = DisabledTextColor;
			// Fonts are cloned so the submenu holds its own Font objects.
			popupMenu.Font				= Font.Clone() as System.Drawing.Font;
			popupMenu.HoverFont			= HoverFont.Clone() as System.Drawing.Font;

			popupMenu.EnableBorderDrawing= EnableBorderDrawing;
			popupMenu.EnableHoverBorderDrawing = EnableHoverBorderDrawing;
			popupMenu.EnableHoverBackDrawing= EnableHoverBackDrawing;

			popupMenu.MenuTimerInterval  = this.MenuTimerInterval;
			popupMenu.Cursor = Cursor;

            // The anchor stays (0, 0) when there is no current item, because
            // GetPopupMenuScreenLocation returns without changing it.
            Point ptScreen = new Point(0, 0);
            GetPopupMenuScreenLocation(ref ptScreen);
            (popupMenu as FlatPopupMenu).m_ptBase = Parent.PointToClient(ptScreen);
            (popupMenu as FlatPopupMenu).m_xAlign = m_xAlign;
            (popupMenu as FlatPopupMenu).m_yAlign = m_yAlign;
        }

		protected override void GetPopupMenuScreenLocation(ref Point ptScreen )
		{
            if (currMenuItem == null)
            {
                return;
            }

			// Starting at ClientRectangle.Right - 1 makes the submenu overlap this menu's border
			// by one pixel; with no border drawn it moves one pixel right.
			Point ptClient = new Point( this.ClientRectangle.Right - 1, currMenuItem.ClientRectangle.Top );

            if (EnableBorderDrawing == false)
            {
                ptClient.X += 1;
            }
			ptScreen = PointToScreen( ptClient ) ;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove (e);

		
			// Hovering over the arrow area opens a hidden submenu at once.
			if ( IsMouseNearSubMenuArrow( e.X, e.Y ) )
			{
				if ( popupMenu != null && popupMenu.Visible == false )
				{
					ShowPopupMenu();
				}
			}
		}
       
        /// <summary>
        /// Static reference shared by all instances; HideTheMenu resets it to null.
        /// </summary>
        public static FlatPopupMenu thePopMenu      = null;

        /// <summary>
        /// Width of the check/radio column, shared by the layout, sizing and glyph-drawing code.
        /// </summary>
        static readonly int checkAreaWidth = 15;
	}
}
