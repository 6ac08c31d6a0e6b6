/*
 * Fills in the current user's name once the pane has loaded. After the base pane loads, it finds
 * the "image" bitmap and the "User" text among its children. It writes Environment.UserName into
 * the text, hides the icon and moves the pane's rectangle left. A helper looks up a per-user
 * picture path in a registry key under HKEY_LOCAL_MACHINE.
 */
using System;
using System.Xml;
using Rectangle = System.Drawing.Rectangle;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;

namespace VelmeNix.Panes
{
    public class CurrentUserPane : Pane
    {
        private const string RegistryParentPath = @"SoftWare\Microsoft\Windows\CurrentVersion\Hints";

        public CurrentUserPane( UIObject parent, XmlNode node, int iAssembly ):base( parent, node, iAssembly )
        {
        }
        private Text mUser;
        private Bitmap mIcon;

        public override void Loaded()
        {
            base.Loaded();
            mIcon = this[ "image" ] as Bitmap;
            mUser = this[ "User" ] as Text;

            String userName = Environment.UserName;
            if ( userName != null )
            {
                if ( mUser != null )
                {
                    mUser.Name = userName;
                }
                // The icon is hidden and OriginalRect is moved 50 units left. For example, a
                // rectangle at X=120 ends at X=70 and keeps its width.
                mIcon.Visible = false;
                Rectangle rect = OriginalRect;
                rect.Offset( -50, 0 );
                OriginalRect = rect;
            }
        }

        /// <summary>
        /// Returns "" when the key for this user is missing. It returns null when the key exists
        /// but PictureSource is missing or is not a string, because of the "as string" cast.
        /// </summary>
        string GetUserIconPath( string username )
        {
            string strUserIconPath = "";
            string strComponentKey = RegistryParentPath + @"\" + username;
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( strComponentKey );
            if ( key != null )
            {
                strUserIconPath = key.GetValue( "PictureSource" ) as string;
            }
            return strUserIconPath;
        }
    }
}
