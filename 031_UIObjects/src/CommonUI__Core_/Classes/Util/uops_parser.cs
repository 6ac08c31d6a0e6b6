/*
 * Tracks which DVD user operations are blocked, as a bit mask of DVDOPS flags kept in one uint.
 * The bool-taking methods set a flag's bits to disable an operation or clear them to enable it.
 * The parameterless methods with the same names read the mask back and return true when the
 * operation is allowed. The whole mask can also be read or replaced through the uops property, so
 * callers can load a mask in one step and then query it.
 */
namespace CommonUIManaged.UIObjects
{
	/// <summary>
	/// Summary description for uops interpreter
	/// </summary>
	public class uops_parser
	{
		/// <summary>
		/// A set bit means the matching operation is blocked; the parameterless constructor keeps
		/// this starting mask.
		/// </summary>
		protected		uint				m_uops = 0xFFFFFFF;

		public			uops_parser(){}
		public			uops_parser(uint	uops)
		{
			m_uops = uops;
		}

		/// <summary>
		/// Disabling ORs the flag into the mask and enabling ANDs the mask with the flag's
		/// complement, so all other bits are left unchanged; the same pattern repeats for each
		/// operation below.
		/// </summary>
		public			void				play(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_PLAY_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_PLAY_DISABLE);
		}
		public			void				stop(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_STOP_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_STOP_DISABLE);
		}
		public			void				pause(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_PAUSE_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_PAUSE_DISABLE);
		}
		public			void				ff(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_FF_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_FF_DISABLE);
		}
		public			void				rr(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_RR_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_RR_DISABLE);
		}
		public			void				next(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_NEXT_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_NEXT_DISABLE);
		}
		public			void				prev(bool	bDisable)
		{
			if(bDisable == true)
				m_uops |= (uint)DVDOPS.UOP_PREV_DISABLE;
			else
				m_uops &= ~((uint)DVDOPS.UOP_PREV_DISABLE);
		}
		/// <summary>
		/// Seeking is a single switch here: the seek-time and seek-title flags are always set or
		/// cleared together.
		/// </summary>
		public			void				seek(bool	bDisable)
		{
			if(bDisable == true)
				m_uops = (uint)(m_uops|((uint)DVDOPS.UOP_SEEKTIME_DISABLE|(uint)DVDOPS.UOP_SEEKTITLE_DISABLE));
			else
				m_uops = (uint)(m_uops&(~((uint)(DVDOPS.UOP_SEEKTIME_DISABLE|DVDOPS.UOP_SEEKTITLE_DISABLE))));
		}

		/// <summary>
		/// Returns true unless every bit of the flag is set; for a single-bit flag this simply
		/// means the bit is clear.
		/// </summary>
		public			bool				play()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_PLAY_DISABLE) != (uint)DVDOPS.UOP_PLAY_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				stop()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_STOP_DISABLE) != (uint)DVDOPS.UOP_STOP_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				pause()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_PAUSE_DISABLE) != (uint)DVDOPS.UOP_PAUSE_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				ff()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_FF_DISABLE) != (uint)DVDOPS.UOP_FF_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				rr()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_RR_DISABLE) != (uint)DVDOPS.UOP_RR_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				next()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_NEXT_DISABLE) != (uint)DVDOPS.UOP_NEXT_DISABLE)
				return true;
			else
				return false;
		}
		public			bool				prev()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_PREV_DISABLE) != (uint)DVDOPS.UOP_PREV_DISABLE)
				return true;
			else
				return false;
		}		
		/// <summary>
		/// The menu flags have no DISABLE in their names but are read the same way: a fully set
		/// flag means that menu call is unavailable.
		/// </summary>
		public			bool				titlemenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_TITLE) != (uint)DVDOPS.UOP_MENUCALL_TITLE)
				return true;
			else
				return false;
		}

		public			bool				rootmenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_ROOT) != (uint)DVDOPS.UOP_MENUCALL_ROOT)
				return true;
			else
				return false;
		}

		public			bool				subpicturesmenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_SUBPICTURE) != (uint)DVDOPS.UOP_MENUCALL_SUBPICTURE)
				return true;
			else
				return false;
		}
		public			bool				audiomenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_AUDIO) != (uint)DVDOPS.UOP_MENUCALL_AUDIO)
				return true;
			else
				return false;
		}
		public			bool				anglemenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_ANGLE) != (uint)DVDOPS.UOP_MENUCALL_ANGLE)
				return true;
			else
				return false;
		}
		public			bool				chaptermenu()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_MENUCALL_CHAPTER) != (uint)DVDOPS.UOP_MENUCALL_CHAPTER)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Returns true only when neither seek flag is fully set, so blocking either kind of seek
		/// reports seeking as unavailable.
		/// </summary>
		public			bool				seek()
		{
			if ((uint)(m_uops & (uint)DVDOPS.UOP_SEEKTIME_DISABLE) != (uint)DVDOPS.UOP_SEEKTIME_DISABLE
				&&(uint)(m_uops & (uint)DVDOPS.UOP_SEEKTITLE_DISABLE) != (uint)DVDOPS.UOP_SEEKTITLE_DISABLE)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Unlike the checks above, this tests for zero, so any set bit of the flag blocks the
		/// change.
		/// </summary>
		public			bool				audioStreamChange()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_AUDIO_CHANGE)==0)
				return true;
			else
				return false;
		}
		public			bool				subpictureStreamChange()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_SUBPICTURE_CHANGE)==0)
				return true;
			else
				return false;
		}
		public			bool				angleStreamChange()
		{
			if((uint)(m_uops & (uint)DVDOPS.UOP_ANGLE_CHANGE)==0)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Exposes the raw mask as an int; a mask with the top bit set reads back as a negative
		/// number, and the setter's cast restores the same bits in an unchecked context.
		/// </summary>
		public			int					uops
		{
			get{return (int)m_uops;}
			set{m_uops = (uint)value;}
		}
	}
}
