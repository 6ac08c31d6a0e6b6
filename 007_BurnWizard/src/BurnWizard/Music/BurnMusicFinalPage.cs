/*
 * Music version of the final burn page. The constructor adds nothing to the base. Before the base
 * switches to the final UI, it fills the "[type]", "[disc]" and "[plugin]" placeholders in the
 * inherited instruction strings with music resource strings. Pressing Another asks for one more
 * copy and shows the reminder text followed by a music prompt.
 */
using System;
using System.Xml;
using CommonUIManaged.UIObjects;
using CommonUIManaged.Engine;

namespace BurnWizard.Music
{
	/// <summary>
	/// Final page for Music Burner turns on the Reminder string for the text, and the Another string for the Another button
	/// </summary>
	public class BurnMusicFinalPage : global::BurnWizard.Controls.BurnFinalPage
	{
		public BurnMusicFinalPage(UIObject parent , XmlNode node, int iAssembly) : base(parent, node, iAssembly)
		{
									
		}
		
		public  override void Loaded()
		{
			base.Loaded();
			// This in-progress text replaces whatever the base Loaded set; the final texts appear
			// only after ChangeToFinalUI.
			SetInstruction("music.inprogress.instruction");
		}

		protected override void ChangeToFinalUI()
		{
			// The reminder gets only "[type]" and "[disc]". "[plugin]" is filled only in the main
			// final instruction below.
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[type]", ResourceManager.theResourceManager.GetString(Assembly, "type.music"));
			m_strFinalInstructionReminder = m_strFinalInstructionReminder.Replace("[disc]", ResourceManager.theResourceManager.GetString(Assembly, "music.disc"));
			
			m_strFinalInstruction = m_strFinalInstruction.Replace("[type]", ResourceManager.theResourceManager.GetString(Assembly, "type.music"));
			m_strFinalInstruction = m_strFinalInstruction.Replace("[disc]", ResourceManager.theResourceManager.GetString(Assembly, "music.disc"));
			m_strFinalInstruction = m_strFinalInstruction.Replace("[plugin]", ResourceManager.theResourceManager.GetString(Assembly, "music.plugin"));
			
			// The replacements run before the base call, so anything the base does with these
			// fields sees the filled-in text.
			base.ChangeToFinalUI();
		}
		protected override void OnAnother(object sender, EventArgs e)
		{
			MakeAnotherCopy = true;
			// The current instruction is saved before it is overwritten, so it can be restored
			// later.
			m_strOldInstruction = m_strInstruction;
			m_strInstruction = m_strFinalInstructionReminder + ResourceManager.theResourceManager.GetString(Assembly, "music.final.instruction.another");
			// RefreshNotify is null when nobody has subscribed, so the redraw request is skipped
			// in that case.
			if(RefreshNotify != null)
			{
				RefreshNotify(this, null);
			}
		}
	}
}
