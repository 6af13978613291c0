using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ENET
{
	/// <summary>
	/// Debian's libenet7 installs the library as libenet.so.7 only (the bare libenet.so comes with
	/// the -dev package), so the bare ENetWrapper.dll name falls back to that file when the
	/// default probe finds nothing.
	/// </summary>
	static class ENetLibrary
	{
		[ModuleInitializer]
		internal static void Register()
		{
			NativeLibrary.SetDllImportResolver(typeof(ENetLibrary).Assembly, (name, assembly, path) => {
				IntPtr handle = IntPtr.Zero;
				if (name == ENetWrapper.dll && !NativeLibrary.TryLoad(name, assembly, path, out handle))
					NativeLibrary.TryLoad("libenet.so.7", out handle);
				return handle;
			});
		}
	}
}
