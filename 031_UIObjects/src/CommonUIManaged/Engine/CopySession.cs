/*
 * Abstract wizard session for a copy operation: subclasses supply Start, Cancel and the list of
 * copied files, and report back through four public delegate fields for messages, progress,
 * completion and errors. Public fields carry the destination directory, pane XML and string-ID
 * lists.
 */
using System;

namespace CommonUIManaged.Engine
{
	/// <summary>
	/// Summary description for CopySession.
	/// </summary>
	public abstract class CopySession : WizardSession
	{
		public delegate void CopyMessageHandler( String message );
		/// <summary>
		/// Null until a caller assigns it; invoking it unassigned throws NullReferenceException.
		/// </summary>
		public CopyMessageHandler OnCopyMessage;
		public delegate void CopyProgressHandler( double progress );
		public CopyProgressHandler OnCopyProgress;
		public delegate void CopyCompleteHandler( bool successful );
		public CopyCompleteHandler OnCopyComplete;
		public delegate void CopyErrorHandler( String text );
		public CopyErrorHandler OnCopyError;

		public System.Collections.Specialized.StringCollection InstructionStringIDList = new System.Collections.Specialized.StringCollection();
		public System.Collections.Specialized.StringCollection SubTitleStringIDList = new System.Collections.Specialized.StringCollection();
		
		public String DestinationDirectory ;
		public String CopyingAssetPaneXML;
		public String CopyAssetFinishedPaneXML ;

		public abstract void Start() ;
		public abstract void Cancel() ;
		public abstract System.Collections.Specialized.StringCollection GetCopiedFiles();
	}
}
