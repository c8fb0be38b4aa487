/*
 * Automation interface IWebBrowserApp extends IWebBrowser and exposes only Name, which as DispId 0
 * and DefaultMember is the object's default property.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace SHDocVw
{
    [TypeIdentifier]
    [ComImport]
    [DefaultMember("Name")]
    [Guid("0002DF05-0000-0000-C000-000000000046")]
    public interface IWebBrowserApp : IWebBrowser
    {


        // Properties

        [DispId(0)]
        string Name
        {
            [MethodImpl(MethodImplOptions.InternalCall), DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
