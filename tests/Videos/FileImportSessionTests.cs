/*
 * Runs the file import copy session directly, with no wizard, between a source and a destination
 * folder made for each test. The constructor zips the plug-in's skins/FileImport folder, found by
 * walking up from the test's base directory, and registers the zip as a plug-in skin. Each session
 * gets the id this returns as its AssemblyID. xUnit makes a new instance for each test, so every
 * test has its own folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Threading;
using CommonUIManaged.Engine;
using FileImport;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Program.Tests.Videos
{
	/// <summary>The file import copy session (029) as the wizard drives it: its strings come from the plug-in's own skin.</summary>
	[Collection("DMX engine")]
	public class FileImportSessionTests : IDisposable
	{
		/// <summary>
		/// Runs VideoPlugins.Resolve once, before any test of this class.
		/// </summary>
		static FileImportSessionTests() { VideoPlugins.Resolve(); }

		private readonly string m_dir = Path.Combine(Path.GetTempPath(), "fileimport-" + Guid.NewGuid().ToString("N"));
		private readonly string m_src, m_dest;
		private readonly int m_assembly;

		public FileImportSessionTests()
		{
			m_src = Path.Combine(m_dir, "src");
			m_dest = Path.Combine(m_dir, "dest");
			Directory.CreateDirectory(m_src);
			Directory.CreateDirectory(m_dest);
			string skins = AppDomain.CurrentDomain.BaseDirectory;
			// Climbs one directory per pass until a parent holds skins/FileImport.
			while (!Directory.Exists(Path.Combine(skins, "skins", "FileImport")))
				skins = Path.GetDirectoryName(skins.TrimEnd(Path.DirectorySeparatorChar));
			string skn = Path.Combine(m_dir, "FileImport.skn");
			// FastZip zips the whole folder, subfolders included (recurse true, no filter).
			new FastZip().CreateZip(skn, Path.Combine(skins, "skins", "FileImport"), true, null);
			new ResourceManager(Path.Combine(m_dir, "none.skn"), "ENU");
			m_assembly = ResourceManager.theResourceManager.AddPluginSkin(skn, typeof(DMXCopyFromOtherSession).Assembly.Location);
		}

		public void Dispose()
		{
			Directory.Delete(m_dir, true);
		}

		private DMXCopyFromOtherSession Session(params string[] names)
		{
			DMXCopyFromOtherSession session = new DMXCopyFromOtherSession();
			session.AssemblyID = m_assembly;
			session.DestinationDirectory = m_dest;
			foreach (string name in names)
				session.SourceFileList.Add(Path.Combine(m_src, name));
			return session;
		}

		/// <summary>
		/// Subscribes before Start so the completion is not missed, waits up to 10 seconds for it,
		/// and returns its success flag.
		/// </summary>
		private static bool Run(DMXCopyFromOtherSession session)
		{
			bool ok = false;
			ManualResetEvent done = new ManualResetEvent(false);
			session.OnCopyComplete += delegate(bool successful) { ok = successful; done.Set(); };
			session.Start();
			Assert.True(done.WaitOne(10000));
			return ok;
		}

		[Fact]
		public void CopiesFilesAndNamesClashesCopyOf()
		{
			File.WriteAllText(Path.Combine(m_src, "a.avi"), "new");
			File.WriteAllText(Path.Combine(m_src, "b.avi"), "bee");
			File.WriteAllText(Path.Combine(m_dest, "a.avi"), "old");
			// With both a.avi and "Copy of a.avi" already in the destination, the new a.avi must
			// land as "Copy (2) of a.avi".
			File.WriteAllText(Path.Combine(m_dest, "Copy of a.avi"), "older");

			DMXCopyFromOtherSession session = Session("a.avi", "b.avi");
			Assert.True(Run(session));

			Assert.Equal("old", File.ReadAllText(Path.Combine(m_dest, "a.avi")));
			Assert.Equal("new", File.ReadAllText(Path.Combine(m_dest, "Copy (2) of a.avi")));
			Assert.Equal("bee", File.ReadAllText(Path.Combine(m_dest, "b.avi")));
			Assert.Equal(2, session.GetCopiedFiles().Count);
		}

		[Fact]
		public void CancelRemovesThePartialFile()
		{
			// A 4 MiB file. The first progress report sets started and sleeps 300 ms inside the
			// handler, so Cancel comes while the copy is mid-file.
			File.WriteAllBytes(Path.Combine(m_src, "big.avi"), new byte[4 * 1024 * 1024]);
			DMXCopyFromOtherSession session = Session("big.avi");
			ManualResetEvent started = new ManualResetEvent(false);
			session.OnCopyProgress += delegate(double progress) { if (!started.WaitOne(0)) { started.Set(); Thread.Sleep(300); } };
			session.Start();
			Assert.True(started.WaitOne(10000));
			session.Cancel();

			// A cancelled copy leaves nothing in the destination, not even the partial file.
			Assert.Empty(Directory.GetFiles(m_dest));
		}
	}
}
