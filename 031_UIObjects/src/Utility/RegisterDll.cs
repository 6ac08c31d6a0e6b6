// C# Version
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Reflection.Emit;
using CommonUIManaged.Engine;

namespace CommonUIManaged.Utility
{
	/// <summary> COM Dll Register </summary>
	public class COMRegister
	{	
		/// <summary>
		/// LoadLibrary
		/// </summary>
		[DllImport("kernel32")]
		public static extern IntPtr LoadLibrary(string lpLibFileName);

		/// <summary>
		/// FreeLibrary
		/// </summary>
		[DllImport("kernel32")]
		public static extern bool FreeLibrary(IntPtr hLibModule);        

		/// <summary>
		/// GetProcAddress
		/// </summary>
		[DllImport("kernel32",CharSet=CharSet.Ansi)]
		public static extern IntPtr GetProcAddress(IntPtr hModule,string lpProcName);

		/// <summary>
		/// Dll Register Server
		/// </summary>
		public static bool DllRegisterServer(string path)
		{
			// Runs in three stages: it checks that the file exists, loads the module to confirm it
			// loads and exports DllRegisterServer, then calls that export through a dynamic
			// P/Invoke. Every failure shows an error and returns false.
			bool status = false;
			if (File.Exists(path) == false)
			{
				string errormsg = null;
				// Resource strings are used only when both the application and the resource
				// manager exist; a missing or empty string falls back to the built-in English
				// text.
				if (D3DApp.theApp != null && ResourceManager.theResourceManager != null)
				{
					errormsg = ResourceManager.theResourceManager.GetString(0, "error.file.not.found");
					errormsg = String.Format(errormsg, path);
				}
				if (errormsg == null || errormsg.Length == 0)
				{
					errormsg = String.Format("Could not find file '{0}'. The application will exit.", path);
				}

				Exception ex = new Exception(errormsg);
				ErrorMessageBox.ShowError(ex);
				return status;
			}

			IntPtr intPtr = new IntPtr();
			intPtr = LoadLibrary(path);
			int lasterror = Marshal.GetLastWin32Error();
			// A load counts as failed only when the handle is null and a Win32 error code is set.
			if (intPtr == IntPtr.Zero && lasterror != 0)
			{
				string errormsg = null;
				if (D3DApp.theApp != null && ResourceManager.theResourceManager != null)
				{
					errormsg = ResourceManager.theResourceManager.GetString(0, "dll.load.error");
					errormsg += path;
				}
				if (errormsg == null || errormsg.Length == 0)
				{
					errormsg = "Error loading dll : " + path;
				}

				Exception ex = new Exception(errormsg);
				ErrorMessageBox.ShowError(ex);
				return status;
                
			}

			string entrypoint = "DllRegisterServer";
			IntPtr ptrDllRegister = GetProcAddress(intPtr,entrypoint);
			lasterror = Marshal.GetLastWin32Error();
			if (ptrDllRegister == IntPtr.Zero && lasterror !=0 )
			{
				string errormsg = null;
				if (D3DApp.theApp != null && ResourceManager.theResourceManager != null)
				{
					errormsg = ResourceManager.theResourceManager.GetString(0, "dll.register.error");
					errormsg = String.Format(errormsg, path, entrypoint);
				}
				if (errormsg == null || errormsg.Length == 0)
				{
					errormsg = String.Format("Error registering dll. {0} has no {1} function.", path, entrypoint);
				}

				FreeLibrary(intPtr);
				Exception ex = new Exception(errormsg);
				ErrorMessageBox.ShowError(ex);
				return status;
			}

			// The module is released before the call, because InvokeDllFunc binds the export again
			// by path through its P/Invoke stub.
			FreeLibrary(intPtr);
			intPtr = IntPtr.Zero;
			lasterror = Marshal.GetLastWin32Error();

			try
			{                
				// Success means the invocation returned without an exception; the int it returns
				// is not examined here.
				InvokeDllFunc(path, entrypoint);
				status = true;
			}
			catch (Exception ex)
			{
				string errormsg = null;
				if (D3DApp.theApp != null && ResourceManager.theResourceManager != null)
				{
					errormsg = ResourceManager.theResourceManager.GetString(0, "register.error");
					errormsg += ex.Message;
				}
				if (errormsg == null || errormsg.Length == 0)
				{
					errormsg = "Error during registration " + ex.Message;
				}

				Exception newex = new Exception(errormsg);
				ErrorMessageBox.ShowError(newex);
			}
			finally
			{
				if (intPtr != IntPtr.Zero)
				{
					FreeLibrary(intPtr);
				}
			}
			return status;
		}
		
		///<summary> Dll Invoke function </summary>
		protected static object InvokeDllFunc(string dll, string entrypoint)
        {
            // Each call defines a run-only dynamic assembly with one global static P/Invoke
            // method. The method is named after the entry point, takes no arguments, returns
            // Int32, uses the Winapi convention, and is then invoked by reflection.
            System.Type typeGuid = typeof(System.Int32);
            System.Type[] getCallParamTypes = null;
            object[] getCallParameters = null;
            string dllFuncName = entrypoint;

            AssemblyName name = new AssemblyName();
            name.Name = "dllRegAssembly";

            AssemblyBuilder assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(
                name, AssemblyBuilderAccess.Run);
            ModuleBuilder modBuilder = assemblyBuilder.DefineDynamicModule("tempModule");

            modBuilder.DefinePInvokeMethod(dllFuncName,
                dll,
                MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.PinvokeImpl,
                CallingConventions.Standard,
                typeGuid, getCallParamTypes,
                CallingConvention.Winapi,
                CharSet.Ansi);
            // Global functions must be created before GetMethod can find the method on the module.
            modBuilder.CreateGlobalFunctions();

            MethodInfo mi = modBuilder.GetMethod(dllFuncName);
            // Errors raised during binding or the native call propagate to the catch block in
            // DllRegisterServer; on success, the boxed Int32 result is returned.
            return mi.Invoke(null, getCallParameters);
        }
	}
}
