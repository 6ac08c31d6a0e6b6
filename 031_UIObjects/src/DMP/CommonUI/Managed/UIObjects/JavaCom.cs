// JavaCom, declared nowhere in the project: the object an HTML page reaches as window.external in a BrowserPane
// (BrowserPane.GetExternal). Pages of the HTML SDK script the Media Center object through it (window.external.MediaCenter:
// PlayMedia, Dialog, CreateDMX, the viewports ...), which is the program's DMXState.
using System.Runtime.InteropServices;
using CommonUIManaged.HTML_SDK;

namespace CommonUIManaged.UIObjects
{
	[ComVisible(true), ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class JavaCom
	{
		private readonly BrowserPane m_pane;
		private readonly DMXState m_state;

		public JavaCom(BrowserPane pane, DMXState state)
		{
			m_pane = pane;
			m_state = state;
		}

		/// <summary>window.external.MediaCenter; the page's pane becomes the state's owner pane.</summary>
		public DMXState MediaCenter
		{
			get
			{
				if (m_state != null)
					m_state.OwnerPane = m_pane;
				return m_state;
			}
		}
	}
}
