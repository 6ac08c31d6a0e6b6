/*
 * Scans one folder tree, or every fixed non-network drive when the root is empty, and adds music
 * files to the media library through the handler. SearchMusic first sizes the job. SearchFolder
 * then recurses, filtering by extension, by minimum size and by whether the path is already known,
 * and advances the progress bar in steps of about one percent. Stop sets a flag that the scan
 * polls between files and between folders. A stopped scan removes every track it added and skips
 * the completion callback. UpdateLibraryPane runs SearchMusic on a worker thread, so
 * SearchCompleted is raised on that thread.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using CommonUIManaged.Engine;
using CommonUIManaged.UIObjects;


namespace MyMusic.Plugin
{
	class FindMusicThread
	{
		MediaHandler mHandler = null;

		string mRoot = null;
		string mExcludeDir = null;
		long mMinimalFileSize;
		StringCollection mSupportedExt = null;
		/// <summary>
		/// Snapshot of the library taken in the constructor; IsExisted compares against it.
		/// </summary>
		CDCollection mAllTracks = null;

		/// <summary>
		/// Tracks added in this run, kept so that a stopped scan can remove them again.
		/// </summary>
		CDCollection mAddedTracks = null;

		public delegate void SearchCompleteHandler(int count);
		public SearchCompleteHandler SearchCompleted;

		/// <summary>
		/// Written by Stop from another thread and polled by the scan.
		/// </summary>
		bool mStop = false;
		ProgressBar mProgress = null;
		/// <summary>
		/// mBufferSize gathers the bytes seen since the last update. Once it passes mStepDistance,
		/// which is one hundredth of mTotalSize, it moves into mFinishedSize and the bar is set to
		/// mFinishedSize / mTotalSize.
		/// </summary>
		ulong mFinishedSize = 0;

		ulong mTotalSize = 0;
		ulong mStepDistance = 0;
		ulong mBufferSize = 0;

		public FindMusicThread(ProgressBar progress, MediaHandler handler, string root, string excludeDir, long size)
		{
			mProgress = progress;
			mHandler = handler;
			mAllTracks = mHandler.GetAllTracks();
			mAddedTracks = new CDCollection();
			
			mRoot = root;
			mExcludeDir = excludeDir;
			mMinimalFileSize = size;

			// Contains is case-sensitive, so only all-upper or all-lower extensions match; a file
			// ending in .Mp3 is skipped.
			mSupportedExt = new StringCollection();
			mSupportedExt.Add(".MP3");
			mSupportedExt.Add(".mp3");
			mSupportedExt.Add(".WMA");
			mSupportedExt.Add(".wma");
			mSupportedExt.Add(".WAV");
			mSupportedExt.Add(".wav");
		}

		public void Stop()
		{
			mStop = true;
		}

		/// <summary>
		/// Sums file lengths recursively. If a listing throws, the bytes already counted in that
		/// directory are still returned.
		/// </summary>
		private ulong DirSize(DirectoryInfo d)
		{    
			ulong lSize = 0;
			try
			{
				foreach (FileInfo fi in d.GetFiles())
				{
					lSize += (ulong) fi.Length;
				}
			 
				foreach (DirectoryInfo di in d.GetDirectories())
				{
					lSize += DirSize(di);
				}
			}
			catch
			{
			}
			return(lSize);
		}

		/// <summary>
		/// Linear scan comparing full paths as exact strings against the snapshot.
		/// </summary>
		private bool IsExisted(string file)
		{
			foreach(MediaTrack track in mAllTracks)
			{
				if (track.FileName == file)
					return true;
			}
			return false;
		}

		public void SearchFolder(string folder)
		{
			// Exact string match, so the same folder written another way is not excluded.
			if (folder == mExcludeDir)
				return;

			// 2. Don't search hidden folders or links (Windows' junctions are hidden; a link may lead back up), except a drive root
			DirectoryInfo d = new DirectoryInfo(folder);
			if ((FileAttributes.Hidden.Equals(d.Attributes & FileAttributes.Hidden) || FileAttributes.ReparsePoint.Equals(d.Attributes & FileAttributes.ReparsePoint))
				&& Path.GetPathRoot(folder) != folder)
			{
				return;
			}
		

			// Any exception, including one from adding a track, silently ends the scan of this
			// folder and of its remaining subfolders.
			try
			{
				FileInfo[] allFile = d.GetFiles();
				foreach(FileInfo file in allFile)
				{
					if (mStop)
					{
						return;
					}
					
					string fileExt = "";
					string fileName = file.FullName;
					fileExt = Path.GetExtension(fileName);

					if (mSupportedExt.Contains(fileExt))
					{// 1. Extension check;
						if (file.Length >= mMinimalFileSize)
						{// 4. File size check
							// 5. Skip files already in the library
							if (!IsExisted(fileName))
							{
								MediaTrack track = mHandler.AddFileToMediaLibrary(fileName);

								if (track != null)
								{
									mAddedTracks.AddTrack(track);
								}
							}
						}
					}

					// Every file counts toward progress, not only music files, because the total
					// was measured over all files. Example: a total of 1000 MB gives a step of 10
					// MB; files of 4, 4 and 4 MB push the buffer to 12 MB, so the bar moves to
					// 0.012.
					mBufferSize += (ulong)file.Length;
					if (mBufferSize > mStepDistance)
					{
						mFinishedSize += mBufferSize;
						double step =  1.0 * mFinishedSize / mTotalSize;
						mProgress.SetPos(step);
						mBufferSize = 0;
					}
				}
				

				
				DirectoryInfo[] allDir = d.GetDirectories();
				foreach(DirectoryInfo dir in allDir)
				{
					if (mStop)
					{
						return;
					}
					// Call subfolder
					SearchFolder(dir.FullName);
				}
	
			}
			catch
			{
			}
		}

		public void SearchMusic()
		{
			// An empty root means a scan of the whole machine, sized from the used space on
			// physical disks.
			if (mRoot == "")
			{
				DriverInfo info = new DriverInfo();
				mTotalSize = info.GetTotalUsedSapceforPhysicalDisks();
				mStepDistance = mTotalSize / 100;
				StringCollection driverCol = info.GetAllFixedDrivers();

				for(int i = 0; i < driverCol.Count; i++)
				{
					if (mStop)
						break;

					if(DriverInfo.IsNetDriver(driverCol[i]))
						continue;
					
					SearchFolder(driverCol[i]);
				}
			}
			else
			{
				mTotalSize = DirSize(new DirectoryInfo(mRoot));
				mStepDistance = mTotalSize / 100;
				SearchFolder(mRoot);
			}

			// A stopped run rolls back what it added and raises no completion.
			if (mStop)
			{
				foreach(MediaTrack track in mAddedTracks)
				{
					mHandler.RemoveTrackFromMediaLibrary(track);
				}
			}
			else
			{
				mProgress.SetPos(1);

				if (SearchCompleted != null)
				{
					SearchCompleted(mAddedTracks.Count);
				}
			}
		}
	}
}
