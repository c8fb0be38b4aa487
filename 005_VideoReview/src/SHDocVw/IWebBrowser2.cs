/*
 * IDispatch view of the browser's IWebBrowser2 interface, declaring only Name and Silent; members
 * are called by DispId rather than by vtable position.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [TypeIdentifier]
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [DefaultMember("Name")]
    public interface IWebBrowser2 : IWebBrowserApp
    {


        // Properties

        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Silent is read and written through the same dispatch ID 551; when it is true, the
        /// browser suppresses its own dialog boxes.
        /// </summary>
        [DispId(551)]
        bool Silent
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(551)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall), DispId(551)]
            [param: In]
            set;
        }
    }

}
