/*
 * Wraps the audio player's event callbacks as .NET objects: AxSonicAudioPlayerEventMulticaster
 * implements AudioPlayerLib.ISonicAudioPlayerEvents, and each callback method packs its arguments
 * into a matching ISonicAudioPlayerEvents_*Event holder class. It then hands that holder to the
 * parent AxSonicAudioPlayer's RaiseOn* method, with the parent as sender. Callbacks with no
 * arguments pass a new EventArgs instead of a holder. The delegates at the end give each holder
 * type a typed handler signature (object sender, holder e), one delegate per holder class. The
 * only shared state is the multicaster's parent reference, set once in its constructor.
 */
using System;
using System.Windows.Forms;
using AudioPlayerLib;

namespace AxAudioPlayerLib
{
	/// <summary>
	/// Holds the two integers from a TimeEvent callback. Like every holder class here, it does not
	/// derive from EventArgs, its fields are public and writable rather than readonly, and its
	/// constructor does no checking: negative or out-of-order values are stored exactly as
	/// received.
	/// </summary>
	public class ISonicAudioPlayerEvents_TimeEventEvent
	{
		public int time;
		public int totalTime;

		/// <summary>
		/// Copies both arguments in order. Both are int, so swapping them at a call site still
		/// compiles; TimeEvent below passes them as (time, totalTime).
		/// </summary>
		public ISonicAudioPlayerEvents_TimeEventEvent(int time, int totalTime)
		{
			this.time = time;
			this.totalTime = totalTime;
		}
	}

	/// <summary>
	/// Carries a mouse-up callback's button, shift state and coordinates. It has the same four
	/// fields as the other mouse holders, but it is a distinct type, so a MouseUp handler cannot be
	/// attached to the MouseMove, MouseDown, Click or DoubleClick delegates.
	/// </summary>
	public class ISonicAudioPlayerEvents_MouseUpEvent
	{
		public short nButton;
		public short nShiftState;
		public int fX;
		public int fY;

		/// <summary>
		/// nButton and nShiftState are both short, and fX and fY are both int, so swapping either
		/// pair compiles silently. Keep this parameter order in step with MouseUp in the
		/// multicaster. The fields take values from -32768 to 32767 for the shorts and the full int
		/// range for the coordinates, and no range check is made.
		/// </summary>
		public ISonicAudioPlayerEvents_MouseUpEvent(short nButton, short nShiftState, int fX, int fY)
		{
			this.nButton = nButton;
			this.nShiftState = nShiftState;
			this.fX = fX;
			this.fY = fY;
		}
	}

	/// <summary>
	/// Same layout as the mouse-up holder. It is built fresh by the multicaster's MouseMove for
	/// each callback, so no instance is reused between moves.
	/// </summary>
	public class ISonicAudioPlayerEvents_MouseMoveEvent
	{
		public short nButton;
		public short nShiftState;
		public int fX;
		public int fY;

		public ISonicAudioPlayerEvents_MouseMoveEvent(short nButton, short nShiftState, int fX, int fY)
		{
			this.nButton = nButton;
			this.nShiftState = nShiftState;
			this.fX = fX;
			this.fY = fY;
		}
	}

	/// <summary>
	/// Same four fields as the other mouse holders. They are filled only from MouseDown's
	/// arguments, in the same order.
	/// </summary>
	public class ISonicAudioPlayerEvents_MouseDownEvent
	{
		public short nButton;
		public short nShiftState;
		public int fX;
		public int fY;

		public ISonicAudioPlayerEvents_MouseDownEvent(short nButton, short nShiftState, int fX, int fY)
		{
			this.nButton = nButton;
			this.nShiftState = nShiftState;
			this.fX = fX;
			this.fY = fY;
		}
	}

	/// <summary>
	/// Pairs a key code with a shift state. Both are short and are stored unchanged; nothing here
	/// maps them to System.Windows.Forms key values.
	/// </summary>
	public class ISonicAudioPlayerEvents_KeyUpEvent
	{
		public short nKeyCode;
		public short nShiftState;

		public ISonicAudioPlayerEvents_KeyUpEvent(short nKeyCode, short nShiftState)
		{
			this.nKeyCode = nKeyCode;
			this.nShiftState = nShiftState;
		}
	}

	/// <summary>
	/// The only keyboard holder with a single field. Unlike KeyUp and KeyDown, KeyPress carries no
	/// shift state.
	/// </summary>
	public class ISonicAudioPlayerEvents_KeyPressEvent
	{
		public short nKeyAscii;

		public ISonicAudioPlayerEvents_KeyPressEvent(short nKeyAscii)
		{
			this.nKeyAscii = nKeyAscii;
		}
	}

	/// <summary>
	/// Same two fields as the key-up holder. Keeping them separate types means KeyDown and KeyUp
	/// handlers cannot be swapped by mistake.
	/// </summary>
	public class ISonicAudioPlayerEvents_KeyDownEvent
	{
		public short nKeyCode;
		public short nShiftState;

		public ISonicAudioPlayerEvents_KeyDownEvent(short nKeyCode, short nShiftState)
		{
			this.nKeyCode = nKeyCode;
			this.nShiftState = nShiftState;
		}
	}

	/// <summary>
	/// Same layout as the click holder. It is built only by the multicaster's DoubleClick method.
	/// </summary>
	public class ISonicAudioPlayerEvents_DoubleClickEvent
	{
		public short nButton;
		public short nShiftState;
		public int fX;
		public int fY;

		public ISonicAudioPlayerEvents_DoubleClickEvent(short nButton, short nShiftState, int fX, int fY)
		{
			this.nButton = nButton;
			this.nShiftState = nShiftState;
			this.fX = fX;
			this.fY = fY;
		}
	}

	/// <summary>
	/// Mouse data for a single click callback. The fields are copied straight from Click's four
	/// arguments with no conversion.
	/// </summary>
	public class ISonicAudioPlayerEvents_ClickEvent
	{
		public short nButton;
		public short nShiftState;
		public int fX;
		public int fY;

		public ISonicAudioPlayerEvents_ClickEvent(short nButton, short nShiftState, int fX, int fY)
		{
			this.nButton = nButton;
			this.nShiftState = nShiftState;
			this.fX = fX;
			this.fY = fY;
		}
	}

	/// <summary>
	/// Wraps the one string argument of DomainChange. A null or empty string is stored as given.
	/// </summary>
	public class ISonicAudioPlayerEvents_DomainChangeEvent
	{
		public string strDomain;

		public ISonicAudioPlayerEvents_DomainChangeEvent(string strDomain)
		{
			this.strDomain = strDomain;
		}
	}

	/// <summary>
	/// Stores the reference it is given as System.Object without copying or inspecting it. Handlers
	/// must cast pItem themselves, and a null argument stays null.
	/// </summary>
	public class ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent
	{
		public System.Object pItem;

		public ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent(System.Object pItem)
		{
			this.pItem = pItem;
		}
	}

	/// <summary>
	/// Keeps the media object reference from MediaError untyped. The holder does not inspect the
	/// object, so its contents reach handlers unchanged.
	/// </summary>
	public class ISonicAudioPlayerEvents_MediaErrorEvent
	{
		public System.Object pMediaObject;

		public ISonicAudioPlayerEvents_MediaErrorEvent(System.Object pMediaObject)
		{
			this.pMediaObject = pMediaObject;
		}
	}

	/// <summary>
	/// Pairs a mode name with its new bool value. Both are stored unchanged and nothing checks that
	/// modeName is non-null.
	/// </summary>
	public class ISonicAudioPlayerEvents_ModeChangeEvent
	{
		public string modeName;
		public bool newValue;

		public ISonicAudioPlayerEvents_ModeChangeEvent(string modeName, bool newValue)
		{
			this.modeName = modeName;
			this.newValue = newValue;
		}
	}

	/// <summary>
	/// Carries a playlist name and a bool flag. In the multicaster both come straight from
	/// PlaylistCollectionPlaylistSetAsDeleted, in that order.
	/// </summary>
	public class ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent
	{
		public string bstrPlaylistName;
		public bool varfIsDeleted;

		public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent(string bstrPlaylistName, bool varfIsDeleted)
		{
			this.bstrPlaylistName = bstrPlaylistName;
			this.varfIsDeleted = varfIsDeleted;
		}
	}

	/// <summary>
	/// Single-string holder for PlaylistCollectionPlaylistRemoved. It has the same shape as the
	/// Added holder but is a separate type.
	/// </summary>
	public class ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent
	{
		public string bstrPlaylistName;

		public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent(string bstrPlaylistName)
		{
			this.bstrPlaylistName = bstrPlaylistName;
		}
	}

	/// <summary>
	/// Single-string holder for PlaylistCollectionPlaylistAdded. The name is stored as received.
	/// </summary>
	public class ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent
	{
		public string bstrPlaylistName;

		public ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent(string bstrPlaylistName)
		{
			this.bstrPlaylistName = bstrPlaylistName;
		}
	}

	/// <summary>
	/// Three strings in the order name, old value, new value. All are strings, so a call site that
	/// swaps the old and new values still compiles. MediaCollectionAttributeStringChanged passes
	/// them in declaration order.
	/// </summary>
	public class ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent
	{
		public string bstrAttribName;
		public string bstrOldAttribVal;
		public string bstrNewAttribVal;

		public ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal)
		{
			this.bstrAttribName = bstrAttribName;
			this.bstrOldAttribVal = bstrOldAttribVal;
			this.bstrNewAttribVal = bstrNewAttribVal;
		}
	}

	/// <summary>
	/// Name and value pair for a removed attribute string. It has the same shape as the Added
	/// holder but is a separate type.
	/// </summary>
	public class ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent
	{
		public string bstrAttribName;
		public string bstrAttribVal;

		public ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent(string bstrAttribName, string bstrAttribVal)
		{
			this.bstrAttribName = bstrAttribName;
			this.bstrAttribVal = bstrAttribVal;
		}
	}

	/// <summary>
	/// Name and value pair for an added attribute string, filled by
	/// MediaCollectionAttributeStringAdded.
	/// </summary>
	public class ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent
	{
		public string bstrAttribName;
		public string bstrAttribVal;

		public ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent(string bstrAttribName, string bstrAttribVal)
		{
			this.bstrAttribName = bstrAttribName;
			this.bstrAttribVal = bstrAttribVal;
		}
	}

	/// <summary>
	/// Holds the media reference from CurrentItemChange as System.Object. A handler must cast it
	/// before use.
	/// </summary>
	public class ISonicAudioPlayerEvents_CurrentItemChangeEvent
	{
		public System.Object pdispMedia;

		public ISonicAudioPlayerEvents_CurrentItemChangeEvent(System.Object pdispMedia)
		{
			this.pdispMedia = pdispMedia;
		}
	}

	/// <summary>
	/// Carries an item name string from CurrentMediaItemAvailable, stored as received.
	/// </summary>
	public class ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent
	{
		public string bstrItemName;

		public ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent(string bstrItemName)
		{
			this.bstrItemName = bstrItemName;
		}
	}

	/// <summary>
	/// Untyped item reference from MediaChange. Unlike CurrentItemChange, its field is named item.
	/// </summary>
	public class ISonicAudioPlayerEvents_MediaChangeEvent
	{
		public System.Object item;

		public ISonicAudioPlayerEvents_MediaChangeEvent(System.Object item)
		{
			this.item = item;
		}
	}

	/// <summary>
	/// Item name from CurrentPlaylistItemAvailable. It has the same shape as the media-item holder
	/// but is a separate type.
	/// </summary>
	public class ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent
	{
		public string bstrItemName;

		public ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent(string bstrItemName)
		{
			this.bstrItemName = bstrItemName;
		}
	}

	/// <summary>
	/// Stores the AudioPlayerLib.WMPPlaylistChangeEventType value unchanged. An enum can hold any
	/// value of its underlying type, so handlers should not assume it is one of the named members.
	/// </summary>
	public class ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent
	{
		public AudioPlayerLib.WMPPlaylistChangeEventType change;

		public ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent(AudioPlayerLib.WMPPlaylistChangeEventType change)
		{
			this.change = change;
		}
	}

	/// <summary>
	/// Pairs an untyped playlist reference with a change kind. The current-playlist holder carries
	/// only the change value.
	/// </summary>
	public class ISonicAudioPlayerEvents_PlaylistChangeEvent
	{
		public System.Object playList;
		public AudioPlayerLib.WMPPlaylistChangeEventType change;

		public ISonicAudioPlayerEvents_PlaylistChangeEvent(System.Object playList, AudioPlayerLib.WMPPlaylistChangeEventType change)
		{
			this.playList = playList;
			this.change = change;
		}
	}

	/// <summary>
	/// Holds the int from CdromMediaChange. No range check is made, so zero or negative values pass
	/// through.
	/// </summary>
	public class ISonicAudioPlayerEvents_CdromMediaChangeEvent
	{
		public int cdromNum;

		public ISonicAudioPlayerEvents_CdromMediaChangeEvent(int cdromNum)
		{
			this.cdromNum = cdromNum;
		}
	}

	/// <summary>
	/// Holds the int from DurationUnitChange, stored as received.
	/// </summary>
	public class ISonicAudioPlayerEvents_DurationUnitChangeEvent
	{
		public int newDurationUnit;

		public ISonicAudioPlayerEvents_DurationUnitChangeEvent(int newDurationUnit)
		{
			this.newDurationUnit = newDurationUnit;
		}
	}

	/// <summary>
	/// Holds the marker number from MarkerHit, with no range check.
	/// </summary>
	public class ISonicAudioPlayerEvents_MarkerHitEvent
	{
		public int markerNum;

		public ISonicAudioPlayerEvents_MarkerHitEvent(int markerNum)
		{
			this.markerNum = markerNum;
		}
	}

	/// <summary>
	/// Both positions are double and stored as given, with no ordering check. For example,
	/// PositionChange(40.0, 12.5) yields oldPosition 40.0 and newPosition 12.5, so handlers must
	/// not assume newPosition is the larger one.
	/// </summary>
	public class ISonicAudioPlayerEvents_PositionChangeEvent
	{
		public double oldPosition;
		public double newPosition;

		public ISonicAudioPlayerEvents_PositionChangeEvent(double oldPosition, double newPosition)
		{
			this.oldPosition = oldPosition;
			this.newPosition = newPosition;
		}
	}

	/// <summary>
	/// Holds the int result from EndOfStream. The code does not interpret the value.
	/// </summary>
	public class ISonicAudioPlayerEvents_EndOfStreamEvent
	{
		public int result;

		public ISonicAudioPlayerEvents_EndOfStreamEvent(int result)
		{
			this.result = result;
		}
	}

	/// <summary>
	/// Holds two ints and a description string. A null description is kept as null.
	/// </summary>
	public class ISonicAudioPlayerEvents_WarningEvent
	{
		public int warningType;
		public int param;
		public string description;

		public ISonicAudioPlayerEvents_WarningEvent(int warningType, int param, string description)
		{
			this.warningType = warningType;
			this.param = param;
			this.description = description;
		}
	}

	/// <summary>
	/// A single bool from Buffering, stored as received.
	/// </summary>
	public class ISonicAudioPlayerEvents_BufferingEvent
	{
		public bool start;

		public ISonicAudioPlayerEvents_BufferingEvent(bool start)
		{
			this.start = start;
		}
	}

	/// <summary>
	/// Holds the int result from Disconnect. It has the same shape as the end-of-stream holder but
	/// is a separate type.
	/// </summary>
	public class ISonicAudioPlayerEvents_DisconnectEvent
	{
		public int result;

		public ISonicAudioPlayerEvents_DisconnectEvent(int result)
		{
			this.result = result;
		}
	}

	/// <summary>
	/// Two strings from ScriptCommand, type first and then param. Swapping them at a call site
	/// would still compile.
	/// </summary>
	public class ISonicAudioPlayerEvents_ScriptCommandEvent
	{
		public string scType;
		public string param;

		public ISonicAudioPlayerEvents_ScriptCommandEvent(string scType, string param)
		{
			this.scType = scType;
			this.param = param;
		}
	}

	/// <summary>
	/// Holds the int language id from AudioLanguageChange, stored unchanged.
	/// </summary>
	public class ISonicAudioPlayerEvents_AudioLanguageChangeEvent
	{
		public int langID;

		public ISonicAudioPlayerEvents_AudioLanguageChangeEvent(int langID)
		{
			this.langID = langID;
		}
	}

	/// <summary>
	/// Play state as a raw int. Nothing here converts it to an enum or checks its range.
	/// </summary>
	public class ISonicAudioPlayerEvents_PlayStateChangeEvent
	{
		public int newState;

		public ISonicAudioPlayerEvents_PlayStateChangeEvent(int newState)
		{
			this.newState = newState;
		}
	}

	/// <summary>
	/// Open state as a raw int. It has the same shape as the play-state holder but is a separate
	/// type.
	/// </summary>
	public class ISonicAudioPlayerEvents_OpenStateChangeEvent
	{
		public int newState;

		public ISonicAudioPlayerEvents_OpenStateChangeEvent(int newState)
		{
			this.newState = newState;
		}
	}

	/// <summary>
	/// Receives every ISonicAudioPlayerEvents callback and turns each into one RaiseOn* call on the
	/// parent, always passing the parent as sender. Each call builds a new holder or EventArgs, so
	/// no argument object is shared between callbacks. All methods are virtual, so a subclass can
	/// override one to change or stop what is sent for that event.
	/// </summary>
	public class AxSonicAudioPlayerEventMulticaster : AudioPlayerLib.ISonicAudioPlayerEvents
	{
		/// <summary>
		/// Set only by the constructor and never reassigned in this class. Every callback
		/// dereferences it.
		/// </summary>
		AxSonicAudioPlayer parent;

		/// <summary>
		/// No null check is made. A null parent makes each later callback throw
		/// NullReferenceException when it reaches its parent.RaiseOn* call.
		/// </summary>
		public AxSonicAudioPlayerEventMulticaster(AxSonicAudioPlayer parent)
		{
			this.parent = parent;
		}

            /// <summary>
            /// For example, TimeEvent(30, 240) builds a holder with time 30 and totalTime 240, then
            /// calls parent.RaiseOnTimeEvent(parent, holder). The arguments are not checked or
            /// scaled.
            /// </summary>
            public virtual void TimeEvent(int time, int totalTime)
            {
                ISonicAudioPlayerEvents_TimeEventEvent e =
                    new ISonicAudioPlayerEvents_TimeEventEvent(time, totalTime);
                parent.RaiseOnTimeEvent(parent, e);
            }

            /// <summary>
            /// Copies the four mouse values into a new MouseUp holder in unchanged order and
            /// forwards it to the parent.
            /// </summary>
            public virtual void MouseUp(short nButton, short nShiftState, int fX, int fY)
            {
                ISonicAudioPlayerEvents_MouseUpEvent e =
                    new ISonicAudioPlayerEvents_MouseUpEvent(nButton, nShiftState, fX, fY);
                parent.RaiseOnMouseUpEvent(parent, e);
            }

            /// <summary>
            /// Builds a new holder on every call, so frequent moves mean one allocation per
            /// callback.
            /// </summary>
            public virtual void MouseMove(short nButton, short nShiftState, int fX, int fY)
            {
                ISonicAudioPlayerEvents_MouseMoveEvent e =
                    new ISonicAudioPlayerEvents_MouseMoveEvent(nButton, nShiftState, fX, fY);
                parent.RaiseOnMouseMoveEvent(parent, e);
            }

            /// <summary>
            /// Same pattern as MouseUp, but it builds the MouseDown holder type and calls
            /// RaiseOnMouseDownEvent.
            /// </summary>
            public virtual void MouseDown(short nButton, short nShiftState, int fX, int fY)
            {
                ISonicAudioPlayerEvents_MouseDownEvent e =
                    new ISonicAudioPlayerEvents_MouseDownEvent(nButton, nShiftState, fX, fY);
                parent.RaiseOnMouseDownEvent(parent, e);
            }

            /// <summary>
            /// Forwards the key code and shift state in the order the holder's constructor expects.
            /// </summary>
            public virtual void KeyUp(short nKeyCode, short nShiftState)
            {
                ISonicAudioPlayerEvents_KeyUpEvent e =
                    new ISonicAudioPlayerEvents_KeyUpEvent(nKeyCode, nShiftState);
                parent.RaiseOnKeyUpEvent(parent, e);
            }

            /// <summary>
            /// The only key callback without a shift state. Its single short goes straight into the
            /// holder.
            /// </summary>
            public virtual void KeyPress(short nKeyAscii)
            {
                ISonicAudioPlayerEvents_KeyPressEvent e =
                    new ISonicAudioPlayerEvents_KeyPressEvent(nKeyAscii);
                parent.RaiseOnKeyPressEvent(parent, e);
            }

            public virtual void KeyDown(short nKeyCode, short nShiftState)
            {
                ISonicAudioPlayerEvents_KeyDownEvent e =
                    new ISonicAudioPlayerEvents_KeyDownEvent(nKeyCode, nShiftState);
                parent.RaiseOnKeyDownEvent(parent, e);
            }

            /// <summary>
            /// Uses the DoubleClick holder rather than the Click one, so the two stay distinct
            /// types for handlers.
            /// </summary>
            public virtual void DoubleClick(short nButton, short nShiftState, int fX, int fY)
            {
                ISonicAudioPlayerEvents_DoubleClickEvent e =
                    new ISonicAudioPlayerEvents_DoubleClickEvent(nButton, nShiftState, fX, fY);
                parent.RaiseOnDoubleClickEvent(parent, e);
            }

            public virtual void Click(short nButton, short nShiftState, int fX, int fY)
            {
                ISonicAudioPlayerEvents_ClickEvent e =
                    new ISonicAudioPlayerEvents_ClickEvent(nButton, nShiftState, fX, fY);
                parent.RaiseOnClickEvent(parent, e);
            }

            /// <summary>
            /// Takes no arguments, so it passes a plain new EventArgs. The same pattern is used by
            /// PlayerDockedStateChange, SwitchedToControl, SwitchedToPlayerApplication,
            /// PlaylistCollectionChange, MediaCollectionChange, Error, NewStream and StatusChange.
            /// </summary>
            public virtual void PlayerReconnect()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnPlayerReconnect(parent, e);
            }

            public virtual void PlayerDockedStateChange()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnPlayerDockedStateChange(parent, e);
            }

            public virtual void SwitchedToControl()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnSwitchedToControl(parent, e);
            }

            public virtual void SwitchedToPlayerApplication()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnSwitchedToPlayerApplication(parent, e);
            }

            public virtual void DomainChange(string strDomain)
            {
                ISonicAudioPlayerEvents_DomainChangeEvent e =
                    new ISonicAudioPlayerEvents_DomainChangeEvent(strDomain);
                parent.RaiseOnDomainChange(parent, e);
            }

            /// <summary>
            /// The item reference is passed on as an object without any cast or check.
            /// </summary>
            public virtual void OpenPlaylistSwitch(object pItem)
            {
                ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent e =
                    new ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent(pItem);
                parent.RaiseOnOpenPlaylistSwitch(parent, e);
            }

            /// <summary>
            /// The media object is forwarded untyped; this method does not inspect it.
            /// </summary>
            public virtual void MediaError(object pMediaObject)
            {
                ISonicAudioPlayerEvents_MediaErrorEvent e =
                    new ISonicAudioPlayerEvents_MediaErrorEvent(pMediaObject);
                parent.RaiseOnMediaError(parent, e);
            }

            public virtual void ModeChange(string modeName, bool newValue)
            {
                ISonicAudioPlayerEvents_ModeChangeEvent e =
                    new ISonicAudioPlayerEvents_ModeChangeEvent(modeName, newValue);
                parent.RaiseOnModeChange(parent, e);
            }

            /// <summary>
            /// Keeps the argument order name then flag when building the holder.
            /// </summary>
            public virtual void PlaylistCollectionPlaylistSetAsDeleted(string bstrPlaylistName, bool varfIsDeleted)
            {
                ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent e =
                    new ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent(bstrPlaylistName, varfIsDeleted);
                parent.RaiseOnPlaylistCollectionPlaylistSetAsDeleted(parent, e);
            }

            public virtual void PlaylistCollectionPlaylistRemoved(string bstrPlaylistName)
            {
                ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent e =
                    new ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent(bstrPlaylistName);
                parent.RaiseOnPlaylistCollectionPlaylistRemoved(parent, e);
            }

            public virtual void PlaylistCollectionPlaylistAdded(string bstrPlaylistName)
            {
                ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent e =
                    new ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent(bstrPlaylistName);
                parent.RaiseOnPlaylistCollectionPlaylistAdded(parent, e);
            }

            public virtual void PlaylistCollectionChange()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnPlaylistCollectionChange(parent, e);
            }

            /// <summary>
            /// Passes name, old value and new value in declaration order. Reordering them here
            /// would compile but swap the meaning of the holder's fields.
            /// </summary>
            public virtual void MediaCollectionAttributeStringChanged(string bstrAttribName, string bstrOldAttribVal, string bstrNewAttribVal)
            {
                ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent e =
                    new ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent(bstrAttribName, bstrOldAttribVal, bstrNewAttribVal);
                parent.RaiseOnMediaCollectionAttributeStringChanged(parent, e);
            }

            public virtual void MediaCollectionAttributeStringRemoved(string bstrAttribName, string bstrAttribVal)
            {
                ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent e =
                    new ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent(bstrAttribName, bstrAttribVal);
                parent.RaiseOnMediaCollectionAttributeStringRemoved(parent, e);
            }

            public virtual void MediaCollectionAttributeStringAdded(string bstrAttribName, string bstrAttribVal)
            {
                ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent e =
                    new ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent(bstrAttribName, bstrAttribVal);
                parent.RaiseOnMediaCollectionAttributeStringAdded(parent, e);
            }

            public virtual void MediaCollectionChange()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnMediaCollectionChange(parent, e);
            }

            /// <summary>
            /// The media reference is wrapped as received, including null.
            /// </summary>
            public virtual void CurrentItemChange(object pdispMedia)
            {
                ISonicAudioPlayerEvents_CurrentItemChangeEvent e =
                    new ISonicAudioPlayerEvents_CurrentItemChangeEvent(pdispMedia);
                parent.RaiseOnCurrentItemChange(parent, e);
            }

            public virtual void CurrentMediaItemAvailable(string bstrItemName)
            {
                ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent e =
                    new ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent(bstrItemName);
                parent.RaiseOnCurrentMediaItemAvailable(parent, e);
            }

            public virtual void MediaChange(object item)
            {
                ISonicAudioPlayerEvents_MediaChangeEvent e =
                    new ISonicAudioPlayerEvents_MediaChangeEvent(item);
                parent.RaiseOnMediaChange(parent, e);
            }

            public virtual void CurrentPlaylistItemAvailable(string bstrItemName)
            {
                ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent e =
                    new ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent(bstrItemName);
                parent.RaiseOnCurrentPlaylistItemAvailable(parent, e);
            }

            /// <summary>
            /// Only the change kind is forwarded; no playlist reference is carried.
            /// </summary>
            public virtual void CurrentPlaylistChange(AudioPlayerLib.WMPPlaylistChangeEventType change)
            {
                ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent e =
                    new ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent(change);
                parent.RaiseOnCurrentPlaylistChange(parent, e);
            }

            /// <summary>
            /// Forwards both the playlist reference and the change kind. The current-playlist
            /// callback above carries only the change kind.
            /// </summary>
            public virtual void PlaylistChange(object playList, AudioPlayerLib.WMPPlaylistChangeEventType change)
            {
                ISonicAudioPlayerEvents_PlaylistChangeEvent e =
                    new ISonicAudioPlayerEvents_PlaylistChangeEvent(playList, change);
                parent.RaiseOnPlaylistChange(parent, e);
            }

            public virtual void CdromMediaChange(int cdromNum)
            {
                ISonicAudioPlayerEvents_CdromMediaChangeEvent e =
                    new ISonicAudioPlayerEvents_CdromMediaChangeEvent(cdromNum);
                parent.RaiseOnCdromMediaChange(parent, e);
            }

            public virtual void DurationUnitChange(int newDurationUnit)
            {
                ISonicAudioPlayerEvents_DurationUnitChangeEvent e =
                    new ISonicAudioPlayerEvents_DurationUnitChangeEvent(newDurationUnit);
                parent.RaiseOnDurationUnitChange(parent, e);
            }

            public virtual void MarkerHit(int markerNum)
            {
                ISonicAudioPlayerEvents_MarkerHitEvent e =
                    new ISonicAudioPlayerEvents_MarkerHitEvent(markerNum);
                parent.RaiseOnMarkerHit(parent, e);
            }

            /// <summary>
            /// The old and new positions are passed in the order received, with no comparison
            /// between them.
            /// </summary>
            public virtual void PositionChange(double oldPosition, double newPosition)
            {
                ISonicAudioPlayerEvents_PositionChangeEvent e =
                    new ISonicAudioPlayerEvents_PositionChangeEvent(oldPosition, newPosition);
                parent.RaiseOnPositionChange(parent, e);
            }

            public virtual void EndOfStream(int result)
            {
                ISonicAudioPlayerEvents_EndOfStreamEvent e =
                    new ISonicAudioPlayerEvents_EndOfStreamEvent(result);
                parent.RaiseOnEndOfStream(parent, e);
            }

            /// <summary>
            /// The three values go into the holder unchanged; description may be null.
            /// </summary>
            public virtual void Warning(int warningType, int param, string description)
            {
                ISonicAudioPlayerEvents_WarningEvent e =
                    new ISonicAudioPlayerEvents_WarningEvent(warningType, param, description);
                parent.RaiseOnWarning(parent, e);
            }

            /// <summary>
            /// Error carries no details of its own, so only a new EventArgs reaches the parent.
            /// </summary>
            public virtual void Error()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnError(parent, e);
            }

            public virtual void Buffering(bool start)
            {
                ISonicAudioPlayerEvents_BufferingEvent e =
                    new ISonicAudioPlayerEvents_BufferingEvent(start);
                parent.RaiseOnBuffering(parent, e);
            }

            public virtual void Disconnect(int result)
            {
                ISonicAudioPlayerEvents_DisconnectEvent e =
                    new ISonicAudioPlayerEvents_DisconnectEvent(result);
                parent.RaiseOnDisconnect(parent, e);
            }

            public virtual void NewStream()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnNewStream(parent, e);
            }

            public virtual void ScriptCommand(string scType, string param)
            {
                ISonicAudioPlayerEvents_ScriptCommandEvent e =
                    new ISonicAudioPlayerEvents_ScriptCommandEvent(scType, param);
                parent.RaiseOnScriptCommand(parent, e);
            }

            public virtual void StatusChange()
            {
                EventArgs e = new EventArgs();
                parent.RaiseOnStatusChange(parent, e);
            }

            public virtual void AudioLanguageChange(int langID)
            {
                ISonicAudioPlayerEvents_AudioLanguageChangeEvent e =
                    new ISonicAudioPlayerEvents_AudioLanguageChangeEvent(langID);
                parent.RaiseOnAudioLanguageChange(parent, e);
            }

            /// <summary>
            /// The new state is forwarded as a raw int with no mapping.
            /// </summary>
            public virtual void PlayStateChange(int newState)
            {
                ISonicAudioPlayerEvents_PlayStateChangeEvent e =
                    new ISonicAudioPlayerEvents_PlayStateChangeEvent(newState);
                parent.RaiseOnPlayStateChange(parent, e);
            }

            /// <summary>
            /// Same pattern as PlayStateChange, but it uses the open-state holder and
            /// RaiseOnOpenStateChange.
            /// </summary>
            public virtual void OpenStateChange(int newState)
            {
                ISonicAudioPlayerEvents_OpenStateChangeEvent e =
                    new ISonicAudioPlayerEvents_OpenStateChangeEvent(newState);
                parent.RaiseOnOpenStateChange(parent, e);
            }
	}

	/// <summary>
	/// One delegate per holder class, listed alphabetically, each taking object sender and its own
	/// holder. The argument-free callbacks have no delegate here; their object, EventArgs shape
	/// matches System.EventHandler.
	/// </summary>
	public delegate void ISonicAudioPlayerEvents_AudioLanguageChangeEventHandler(object sender, ISonicAudioPlayerEvents_AudioLanguageChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_BufferingEventHandler(object sender, ISonicAudioPlayerEvents_BufferingEvent e);
	public delegate void ISonicAudioPlayerEvents_CdromMediaChangeEventHandler(object sender, ISonicAudioPlayerEvents_CdromMediaChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_ClickEventHandler(object sender, ISonicAudioPlayerEvents_ClickEvent e);
	public delegate void ISonicAudioPlayerEvents_CurrentItemChangeEventHandler(object sender, ISonicAudioPlayerEvents_CurrentItemChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_CurrentMediaItemAvailableEventHandler(object sender, ISonicAudioPlayerEvents_CurrentMediaItemAvailableEvent e);
	public delegate void ISonicAudioPlayerEvents_CurrentPlaylistChangeEventHandler(object sender, ISonicAudioPlayerEvents_CurrentPlaylistChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEventHandler(object sender, ISonicAudioPlayerEvents_CurrentPlaylistItemAvailableEvent e);
	public delegate void ISonicAudioPlayerEvents_DisconnectEventHandler(object sender, ISonicAudioPlayerEvents_DisconnectEvent e);
	public delegate void ISonicAudioPlayerEvents_DomainChangeEventHandler(object sender, ISonicAudioPlayerEvents_DomainChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_DoubleClickEventHandler(object sender, ISonicAudioPlayerEvents_DoubleClickEvent e);
	public delegate void ISonicAudioPlayerEvents_DurationUnitChangeEventHandler(object sender, ISonicAudioPlayerEvents_DurationUnitChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_EndOfStreamEventHandler(object sender, ISonicAudioPlayerEvents_EndOfStreamEvent e);
	public delegate void ISonicAudioPlayerEvents_KeyDownEventHandler(object sender, ISonicAudioPlayerEvents_KeyDownEvent e);
	public delegate void ISonicAudioPlayerEvents_KeyPressEventHandler(object sender, ISonicAudioPlayerEvents_KeyPressEvent e);
	public delegate void ISonicAudioPlayerEvents_KeyUpEventHandler(object sender, ISonicAudioPlayerEvents_KeyUpEvent e);
	public delegate void ISonicAudioPlayerEvents_MarkerHitEventHandler(object sender, ISonicAudioPlayerEvents_MarkerHitEvent e);
	public delegate void ISonicAudioPlayerEvents_MediaChangeEventHandler(object sender, ISonicAudioPlayerEvents_MediaChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEventHandler(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringAddedEvent e);
	public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEventHandler(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringChangedEvent e);
	public delegate void ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEventHandler(object sender, ISonicAudioPlayerEvents_MediaCollectionAttributeStringRemovedEvent e);
	public delegate void ISonicAudioPlayerEvents_MediaErrorEventHandler(object sender, ISonicAudioPlayerEvents_MediaErrorEvent e);
	public delegate void ISonicAudioPlayerEvents_ModeChangeEventHandler(object sender, ISonicAudioPlayerEvents_ModeChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_MouseDownEventHandler(object sender, ISonicAudioPlayerEvents_MouseDownEvent e);
	public delegate void ISonicAudioPlayerEvents_MouseMoveEventHandler(object sender, ISonicAudioPlayerEvents_MouseMoveEvent e);
	public delegate void ISonicAudioPlayerEvents_MouseUpEventHandler(object sender, ISonicAudioPlayerEvents_MouseUpEvent e);
	public delegate void ISonicAudioPlayerEvents_OpenPlaylistSwitchEventHandler(object sender, ISonicAudioPlayerEvents_OpenPlaylistSwitchEvent e);
	public delegate void ISonicAudioPlayerEvents_OpenStateChangeEventHandler(object sender, ISonicAudioPlayerEvents_OpenStateChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_PlayStateChangeEventHandler(object sender, ISonicAudioPlayerEvents_PlayStateChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_PlaylistChangeEventHandler(object sender, ISonicAudioPlayerEvents_PlaylistChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEventHandler(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistAddedEvent e);
	public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEventHandler(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistRemovedEvent e);
	public delegate void ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEventHandler(object sender, ISonicAudioPlayerEvents_PlaylistCollectionPlaylistSetAsDeletedEvent e);
	public delegate void ISonicAudioPlayerEvents_PositionChangeEventHandler(object sender, ISonicAudioPlayerEvents_PositionChangeEvent e);
	public delegate void ISonicAudioPlayerEvents_ScriptCommandEventHandler(object sender, ISonicAudioPlayerEvents_ScriptCommandEvent e);
	/// <summary>
	/// Typed handler for the time holder. Its name repeats Event because the holder's name already
	/// ends in it.
	/// </summary>
	public delegate void ISonicAudioPlayerEvents_TimeEventEventHandler(object sender, ISonicAudioPlayerEvents_TimeEventEvent e);
	public delegate void ISonicAudioPlayerEvents_WarningEventHandler(object sender, ISonicAudioPlayerEvents_WarningEvent e);
}
