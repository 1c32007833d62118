/*
 * Computes the MD5 digest of a null-terminated ANSI string with the Windows CryptoAPI, and starts
 * the window that uses it. md5 chains the acquire-context, create-hash, hash-data and get-param
 * calls through P/Invoke, then writes the 16 digest bytes as hex into a buffer from the C runtime.
 * Main forwards to WinMain, which runs Form1 on the current thread.
 */
using WelvaVio;
using System;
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
    [DllImport("advapi32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptGetHashParam(uint hHash, uint dwParam, byte* pbData, uint* pdwDataLen, uint dwFlags);

    [DllImport("advapi32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptHashData(uint hHash, byte* pbData, uint dwDataLen, uint dwFlags);

    [DllImport("msvcrt.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe uint strlen(sbyte* str);

    [DllImport("advapi32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptCreateHash(uint hProv, uint Algid, uint hKey, uint dwFlags, uint* phHash);

    [DllImport("advapi32.dll")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe int CryptAcquireContextA(uint* phProv, sbyte* szContainer, sbyte* szProvider, uint dwProvType, uint dwFlags);

    [DllImport("msvcrt.dll", EntryPoint = "malloc")]
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern unsafe void* @new(uint size);

    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    public static extern uint _WinMainCRTStartup();

    /// <summary>
    /// MD5 of a null-terminated ANSI string through the CryptoAPI, as 32 lowercase hex digits in a
    /// null-terminated buffer from @new; null when a call fails.
    /// </summary>
    public static unsafe sbyte* md5(sbyte* data)
    {
        uint provider;
        uint hash;
        // The 16-byte stack buffer fits an MD5 digest; length goes in as its size, and
        // CryptGetHashParam writes back how many bytes it stored.
        byte* digest = stackalloc byte[16];
        uint length = 16;
        // The calls short-circuit in order, each needing the handle written by the one before; the
        // first that returns zero makes md5 return null. strlen stops before the terminator, so
        // the terminator is not hashed.
        if (CryptAcquireContextA(&provider, null, null, 1, 0xF0000000) == 0 || CryptCreateHash(provider, 0x8003, 0, 0, &hash) == 0 || CryptHashData(hash, (byte*)data, strlen(data), 0) == 0 || CryptGetHashParam(hash, 2, digest, &length, 0) == 0)
        {
            return null;
        }
        // 33 bytes hold two hex digits per digest byte plus the closing zero.
        sbyte* result = (sbyte*)@new(33);
        for (int i = 0; i < 16; i++)
        {
            // The high nibble comes first: byte 0xA7 gives 0xA7 >> 4 = 10, so 'a', then 0xA7 & 15
            // = 7, so '7'.
            result[i * 2] = (sbyte)"0123456789abcdef"[digest[i] >> 4];
            result[i * 2 + 1] = (sbyte)"0123456789abcdef"[digest[i] & 15];
        }
        result[32] = 0;
        return result;
    }

    /// <summary>
    /// Stands in for _WinMainCRTStartup, the native start that calls WinMain.
    /// </summary>
    [STAThread]
    public static unsafe int Main()
    {
        return WinMain(null, null, null, 1);
    }

    public static unsafe int WinMain(HINSTANCE__* hInstance, HINSTANCE__* hPrevInstance, sbyte* lpCmdLine, int nCmdShow)
    {
        // Windows Forms needs a single-threaded apartment, so the state is changed only when the
        // thread reports another one.
        if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
        {
            Thread.CurrentThread.ApartmentState = ApartmentState.STA;
        }
        Application.Run(new Form1());
        return 0;
    }
}

/// <summary>
/// Empty type, used only as the pointee of WinMain's instance-handle parameters, which Main passes
/// as null.
/// </summary>
internal struct HINSTANCE__
{
}
