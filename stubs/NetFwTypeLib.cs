// Stand-in for Interop.NetFwTypeLib.dll, the Windows Firewall COM interop assembly that the LAN
// Setting Tool ships beside its exe. The tool only checks that the file is there at start, so
// this library is empty.
[assembly: System.Reflection.AssemblyTitle("Interop.NetFwTypeLib stand-in")]
