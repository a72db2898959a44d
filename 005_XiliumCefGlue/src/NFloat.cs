// The port's sources name the native float NFloat (System.Runtime.InteropServices.NFloat on .NET 6+);
// on net48 that is the host stand-in's ObjCRuntime.nfloat, so the name points there.
global using NFloat = ObjCRuntime.nfloat;
