using System;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

using System.Drawing.Imaging;
using Microsoft.DirectX.Direct3DX;
		
using CommonUIManaged.Utility;
namespace CommonUIManaged.Engine
{
	public class HelpItem
	{
		#region Private attributes
		/// <remarks>Value of the Help Link.</remarks>
		protected string m_helpLink;
		/// <remarks>Value of the Menu Name (text to be displayed).</remarks>
		protected string m_menuName;
		/// <remarks>Value of the File Assembly.</remarks>
		protected int m_iAssembly;
		/// <remarks>Value of the Category ID.</remarks>
		protected Category.CategoryID m_categoryID;
		#endregion

		#region Public properties
		public string MenuName
		{
			get
			{
				return(m_menuName);
			}
		}

		public string Link
		{
			get
			{
				return(m_helpLink);
			}
		}

		public int Assembly
		{
			get
			{
				return(m_iAssembly);
			}
		}
		#endregion

		/// <summary>
		///  Help item constructor.
		/// </summary>
		public HelpItem(int iAssembly, string menuName, string helpLink)
		{
			m_iAssembly = iAssembly;
			m_menuName = menuName;
			// A link that does not start with "http" is taken as relative to the install
			// directory, joined with exactly one backslash. For example, install dir "C:\App" and
			// "help\index.htm" give "C:\App\help\index.htm".
			if (!helpLink.StartsWith("http") ) 
			{
				m_helpLink = SettingArgu.BuildSetting_InstallDir;
				if( !m_helpLink.EndsWith("\\") )
					m_helpLink += "\\";
				m_helpLink += helpLink;
			}
			else
			{
				m_helpLink = helpLink;
			}
		}
	}
}
