/*
 * A button that copies its Name into a child Text called "shadow" each time the name is set.
 */
using System.Xml;
using Microsoft.DirectX.Direct3D;
using Microsoft.Win32;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;
using CommonUIManaged.PlugIn;
using CommonUIManaged.Utility;

namespace DMX.Controls
{
	/// <summary>
	/// A button whose text is mirrored into a shadow text child.
	/// </summary>
	public class ShadowTextButton : Button
	{
		protected Text m_shadow;

		public ShadowTextButton (UIObject parent, XmlNode node,int iAssembly) : base(parent,node,iAssembly)
		{
		}
		public override string Name
		{
			get
			{
				return base.Name;
			}
			set
			{
				base.Name = value;
				if(m_shadow!=null)
				{
					m_shadow.Name = value;
				}
			}
		}
		/// <summary>
		/// The shadow child is looked up before the base Loaded runs, so names set before this
		/// point reach only the button itself.
		/// </summary>
		public override void Loaded()
		{
			m_shadow = this["shadow"] as Text;
			base.Loaded ();
		}
	}
}
