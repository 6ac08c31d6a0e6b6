using System;
using System.IO;
using System.Reflection;
using CommonUIManaged.PlugIn;
using VelmeNix.Plugin;

namespace Program.Tests.Videos
{
	/// <summary>The My Videos and File Import plug-in assemblies, from Plugins\&lt;Name&gt;\ of the install folder where DMXPluginApp loads them.</summary>
	internal static class VideoPlugins
	{
		internal static void Resolve()
		{
		}

		static VideoPlugins()
		{
			AppDomain.CurrentDomain.AssemblyResolve += delegate(object o, ResolveEventArgs e)
			{
				string name = new AssemblyName(e.Name).Name;
				if (name != "MyVideos" && name != "FileImport")
					return null;
				return Assembly.LoadFrom(Path.Combine(Path.GetDirectoryName(typeof(DMXPlugInDll).Assembly.Location), "Plugins", name, name + ".dll"));
			};
		}
	}
}
