// Stand-in for Microsoft's mshtml interop assembly, which can't be had here: only the two
// interfaces and members that the program calls. Both are late bound through IDispatch, so
// the calls reach the browser's own document objects.
namespace mshtml
{
	using System.Runtime.InteropServices;

	[ComImport]
	[Guid("332C4427-26CB-11D0-B483-00C04FD90119")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLWindow2
	{
		object screen { [DispId(1156)] get; }
	}

	[ComImport]
	[Guid("3050F84A-98B5-11CF-BB82-00AA00BDCE0B")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IHTMLScreen2
	{
		int deviceXDPI { [DispId(1011)] get; }
	}
}
