/*
 * Walks each non-network fixed drive recursively and collects the full paths of files whose
 * extension is in a given list into a collection the caller owns, moving a progress bar by the
 * bytes scanned. The constructor takes the bar, the expected total byte count, the extension list
 * and the results collection. SearchMusic is the entry point: it calls SearchMusicinFolder for
 * each drive, then sets the bar to full and raises SearchCompleted on whatever thread ran it.
 */
using System;


using System.IO ;
using System.Collections.Specialized;


using CommonUIManaged.Engine ;
using CommonUIManaged.UIObjects ;

using VelmeNix.Panes ;


namespace DMX.Panes {
	public class FindMusicThread
	{
		

		private StringCollection							m_SupportExt ;
		private CommonUIManaged.UIObjects.ProgressBar		m_findprogress = null ;

		private StringCollection							m_files = null ;

		public				event		EventHandler		SearchCompleted ;

		private		ulong			m_finishedsize = 0 ;

		private		ulong			m_totalsize = 0 ;

		private		ulong			m_stepdistance = 0 ;

		private		ulong			m_buffersize = 0 ;


		public FindMusicThread( 

							ProgressBar findprogress ,
							ulong totalsize ,
							StringCollection SupportExt ,
							StringCollection results )
		{
	
	
		
				m_findprogress = findprogress ;

				m_totalsize	= totalsize ;

				m_SupportExt = SupportExt ;

				// One hundredth of the total, so the bar moves in steps of about one percent; for
				// example, 5,000,000 bytes gives a step of 50,000.
				m_stepdistance = m_totalsize	/100	;

				m_files = results ;

		}
		
	
		public 	void	SearchMusicinFolder	( string foldername )
		{

			DirectoryInfo dir = new DirectoryInfo ( foldername ) ;

			// Any exception while listing or walking this folder, such as an access denial,
			// silently ends the walk of this folder and its subfolders, and the search goes on
			// with the caller's next folder.
			try	{

				FileInfo[] files = dir.GetFiles ()	;

				foreach	(	FileInfo f  in files	)
				{
				
					string	bufferext = ""	;
					
					bufferext = Path.GetExtension	( f.FullName )	;

					// Contains is case-sensitive, so an extension matches only when that exact
					// casing is in the list.
					if	( m_SupportExt.Contains (bufferext) )
					{

						m_files.Add ( f.FullName )	;
					}

					// Every file's size counts toward progress, matched or not, because the total
					// being divided is the disks' used space.
					m_buffersize += Convert.ToUInt64 ( f.Length  ) ;


					if ( m_buffersize > m_stepdistance  )
					{
						m_finishedsize = m_finishedsize + m_buffersize	;

						double pctVal	=	1.0 * m_finishedsize/m_totalsize ;

						m_findprogress.SetPos (	pctVal )	;

						m_buffersize	=	0	;
					}
				}//foreach (FileInfo f  in files)



				DirectoryInfo[] dirs = dir.GetDirectories ()	;

				foreach	( DirectoryInfo d in dirs	)
				{
				
					SearchMusicinFolder ( d.FullName )	;

				}



			}//try


			catch {}



		}//void SearchMusicinFolder

		public		void		SearchMusic	()
			{

				DriverInfo buffers = new DriverInfo ()	;

				StringCollection strs = buffers.GetAllFixedDrivers ()	;

				foreach	( string s in strs )
				{
				
					if ( !(DriverInfo.IsNetDriver (s)) )
					{
				
                       SearchMusicinFolder (s)	;
					}

				}

				m_findprogress.SetPos ( 1.0 );
				//在這裡我們送出一個搜尋完的event
				if ( this.SearchCompleted != null )
				{
				
					EventArgs e = new EventArgs () ;

					this.SearchCompleted ( this , e )	;
				}


			}//void SearchMusic () 
	}
}
