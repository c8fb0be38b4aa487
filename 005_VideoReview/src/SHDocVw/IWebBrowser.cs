using System.Runtime.InteropServices;

namespace SHDocVw
{
    /// <summary>
    /// The base browser interface of the Internet Controls type library; no member of it is
    /// called here, so none is declared.
    /// </summary>
    [TypeIdentifier]
    [ComImport]
    [Guid("EAB22AC1-30C1-11CF-A7EB-0000C05BAE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWebBrowser
    {
    }
}
