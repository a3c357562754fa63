/*
 * Declares, for COM interop, the part of the HTML document interface that sends editing commands.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace mshtml
{
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119")]
    [TypeIdentifier]
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// The interface is dispatch-only, so calls go through IDispatch by this ID rather than
        /// through a vtable slot; value is passed as a variant.
        /// </summary>
        [DispId(1065)]
        [MethodImpl(MethodImplOptions.InternalCall)]
        bool execCommand([In][MarshalAs(UnmanagedType.BStr)] string cmdID, [Optional][In][DefaultParameterValue(false)] bool showUI, [Optional][In][MarshalAs(UnmanagedType.Struct)] object value);
    }
}
