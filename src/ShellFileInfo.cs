/*
 * Holds an icon handle and index, attribute bits, and display and type names for native interop.
 */
using System;

internal struct ShellFileInfo {
		internal IntPtr IconHandle;
		internal int IconIndex;
		internal uint Attributes;

		/// <summary>
		/// Marshaled inline as a fixed 260-character buffer, not a pointer.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=260)]
		internal string DisplayName;

		[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst=80)]
		internal string TypeName;
	}
