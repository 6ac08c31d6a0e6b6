/*
 * Preloads by copying each file into one flat destination directory, skipping names already there,
 * and records each target path so Rollback can delete them.
 */
using System;
using System.IO;
using System.Collections.Specialized;

namespace VelmeNix.Engine
{
	public class FileCopyPreloader : AssetPreloader
	{
		string    mDestDir;
		StringCollection mCopiedFile = new StringCollection ();

		public FileCopyPreloader ( StringCollection searchDirs, StringCollection preloadFiles, StringCollection searchFilters, string destDir, long minimalSize )
		:base ( searchDirs, preloadFiles, searchFilters, minimalSize)
		{
			mDestDir = destDir;
			// With the separator guaranteed, the target path can be built by plain concatenation.
			if ( !mDestDir.EndsWith ( Path.DirectorySeparatorChar.ToString() ) ) 
			{
				mDestDir += Path.DirectorySeparatorChar;
			}
			if ( !Directory.Exists ( mDestDir ) ) 
			{
				Directory.CreateDirectory ( mDestDir );
			}
		}

		public override void Preload( string filePath )
		{
			string fileName = Path.GetFileName ( filePath );
			// Only the file name is kept, so same-named files from different folders share one
			// target; after the first, the rest are skipped by the exists check.
			string targetPath = mDestDir + fileName;

			if ( File.Exists ( targetPath ) )
				return;
			try
			{
				File.Copy ( filePath, targetPath );
			}
			catch ( Exception e )
			{
				Console.WriteLine ( "copy file exception " + e.Message );
			}
			mCopiedFile.Add ( targetPath );
		}

		public override void Rollback () 
		{
			foreach ( string file in mCopiedFile )
			{
				try 
				{
					// Attributes are reset to Normal first because File.Delete throws on a
					// read-only file.
					File.SetAttributes ( file, FileAttributes.Normal );
					File.Delete ( file );
				}
				catch ( Exception e )
				{
					Console.WriteLine ( "delete file exception " + e.Message );
				}
			}
		}
	}
}
