using System;
using System.Runtime.InteropServices;

namespace nsWin32Calls
{
   /// <summary>
   /// Class to communicate with Win32 APIs.
   /// </summary>


	public class Win32Calls
	{
		/// <summary>
		/// Win32 error code returned by Marshal.GetLastWin32Error after CreateMutex when the named
		/// mutex already existed; the call still returns a valid handle to that mutex.
		/// </summary>
		public const int ERROR_ALREADY_EXISTS = 183;

		/// <summary> 
		/// This function creats a named or unnamed mutex object. The named mutex can later be accessed by denoting the name
		/// in the lpName paramter.
		/// </summary>
		[DllImport("Kernel32.Dll", SetLastError = true)]
		public static extern IntPtr CreateMutex(
			IntPtr lpMutexAttributes, bool bInitialOwner,
			string lpName);

		/// <summary>
		/// This function controls the release of the mutex.
		/// </summary>
		[DllImport("Kernel32.Dll")]
		public static extern bool ReleaseMutex(IntPtr hMutex);
	}
}
