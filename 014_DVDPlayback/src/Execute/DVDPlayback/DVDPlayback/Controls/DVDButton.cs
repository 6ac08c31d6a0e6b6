/*
 * A thumbnail button for a disc or video entry that carries a file path and a disc type; it can be
 * selected only once the type is known, reports its path as the selection string, and shows
 * selected info in its "select" text child.
 */
using System.Xml;
using CommonUIManaged.UIObjects;
using BelleNex;



namespace DVDPlayback.Controls
{
	public class DVDButton : ThumbButton
	{
		private string m_nFilePath				= null;
		private string m_nTitle					= null;
		private Text   m_nSelected				= null;
		private bool   m_bVCD					= false;
        private DISC_TYPE m_nVideoType          = DISC_TYPE.DISC_TYPE_UNKNOWN;

        public DISC_TYPE VideoType
        {
            get { return m_nVideoType; }
            set { m_nVideoType = value; }
        }

        public bool IsVCD
        {
            get { return m_nVideoType == DISC_TYPE.DISC_TYPE_VCD; }
        }

		public string SelectedInfo
		{
			set
			{
			    // Before Loaded, or without a "select" child, the value is ignored.
			    if( m_nSelected != null )
					m_nSelected.Name = value;
			}
		}
						
		public string FilePath
		{
			get	{ return m_nFilePath;	}
			set { m_nFilePath = value;	}
		}
				
		public DVDButton(UIObject parent, XmlNode node, int iAssembly ) : base(parent, node, iAssembly)
		{
		}

		public override void Loaded()
		{
			base.Loaded();
			this.m_nSelected = this["select"] as Text;
		}

		//used for switch disk
		public override bool b_CanSelected()
		{	
            return m_nVideoType != DISC_TYPE.DISC_TYPE_UNKNOWN;
		}
		
		public override string GetItemSelectString()
		{
			return FilePath;
		}

	}
}
