using WelvaVio;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security;
using System.Threading;
using System.Windows.Forms;

internal class Module
{
    /// <summary>
    /// Native imports with PreserveSig: the raw int result is returned and no exception is raised
    /// on failure, so callers must check it.
    /// </summary>
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptGetHashParam(uint p0, uint p1, byte* p2, uint* p3, uint p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptHashData(uint p0, byte* p1, uint p2, uint p3);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint strlen(sbyte* p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptCreateHash(uint p0, uint p1, uint p2, uint p3, uint* p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptAcquireContextA(uint* p0, sbyte* p1, sbyte* p2, uint p3, uint p4);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint p0);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern uint _WinMainCRTStartup();

    /// <summary>
    /// Entry point called by the native CRT startup; the form is created and run on this thread, so
    /// it must be marked STA first.
    /// </summary>
    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
    {
        // Windows Forms needs a single-threaded apartment for clipboard, drag and drop and
        // COM-based controls; setting it after Application.Run starts would be too late.
        Thread.CurrentThread.ApartmentState = ApartmentState.STA;
        Application.Run(new Form1());
        // Application.Run blocks until the form closes, so this return value becomes the process
        // exit code.
        return 0;
    }
}
