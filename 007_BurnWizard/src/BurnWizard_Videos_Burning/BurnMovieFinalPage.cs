/*
 * Adapts the shared final burn page to videos. It fills the [type], [disc] and [plugin]
 * placeholders in the page's instruction texts with video-specific resource strings. Before each
 * update, it resets the display device when the video card is reported incompatible.
 */
using System;
using System.Xml;

using CommonUIManaged;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;
using UIObjects = CommonUIManaged.UIObjects;

namespace BurnWizard.Videos
{
	/// <summary>
	/// Summary description for BurnMovieFinalPage.
	/// </summary>
	public class BurnMovieFinalPage : global::BurnWizard.Controls.BurnFinalPage
	{
		public BurnMovieFinalPage(UIObjects.UIObject parent, XmlNode node, int iAssembly) : base( parent, node, iAssembly )
		{
		}

		public override void Loaded()
		{			
			base.Loaded();
			// base.Loaded runs first so that m_strInstruction already holds the text containing
			// the placeholder.
			m_strInstruction = m_strInstruction.Replace( "[type]", ResourceManager.theResourceManager.GetString( Assembly, "type.videos" ) );
		}

        public override void Update()
        {
            if (DisplayProperty.CheckVideoCardIncompatible())
            {
                DisplayProperty.DoDeviceReset();
            }
            
            base.Update();
        }

        protected override void ChangeToFinalUI()
		{
			// The placeholders are replaced before base.ChangeToFinalUI runs, so the base page
			// works with the substituted text.
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[type]", ResourceManager.theResourceManager.GetString( Assembly, "type.videos" ) );
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[disc]", ResourceManager.theResourceManager.GetString( Assembly, "videos.disc" ) );

			m_strFinalInstruction = m_strFinalInstruction.Replace("[type]", ResourceManager.theResourceManager.GetString( Assembly, "type.videos" ) );
			m_strFinalInstruction = m_strFinalInstruction.Replace("[disc]", ResourceManager.theResourceManager.GetString( Assembly, "videos.disc" ) );
			m_strFinalInstruction = m_strFinalInstruction.Replace("[plugin]", ResourceManager.theResourceManager.GetString( Assembly, "videos.plugin" ) );
			base.ChangeToFinalUI();
		}
	}
}
