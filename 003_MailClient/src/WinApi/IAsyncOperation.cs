// Windows API structure, constant set or interface that the macOS edition's files still use (see Win32.cs).
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace WinApi;

[ComImport]
[Guid("3D8B0590-F691-11D2-8EA9-006097DF5BD4")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
public interface IAsyncOperation
{
	void SetAsyncMode(int fDoOpAsync);
	void GetAsyncMode(out int pfIsOpAsync);
	void StartOperation(IBindCtx pbcReserved);
	void InOperation(out int pfInAsyncOp);
	void EndOperation(int hResult, IBindCtx pbcReserved, uint dwEffects);
}
