/*
 * Loads a native emulator API library at runtime and binds its single exported entry point to two
 * delegates. One delegate passes the data buffer as a StringBuilder and the other passes it as a
 * byte array. Initialize must succeed first, because Reset, Disconnect, QuerySession and
 * WindowActivate all call through these delegates. Each of those helpers fills the four call
 * parameters itself and swallows any exception. Dispose frees the library handle that Initialize
 * stored.
 */
using System;
using System.Text;

namespace TerminalHelpers.Host
{
  internal class ClassEHLLAPI : IDisposable
  {
    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    private static extern IntPtr LoadLibrary( string dllToLoad );

    [System.Runtime.InteropServices.DllImport( "kernel32",
                                               SetLastError = true,
                                               CharSet = System.Runtime.InteropServices.CharSet.Ansi,
                                               ExactSpelling = true )]
    private static extern IntPtr GetProcAddress( IntPtr hModule, string procName );

    [System.Runtime.InteropServices.DllImport("kernel32.dll")]
    private static extern bool FreeLibrary( IntPtr hModule );
    /// <summary>
    /// Returns an empty string on success, or an error message. A blank function name defaults to
    /// "hllapi", and a blank path falls back to FindDll. For example, Initialize(null, "") searches
    /// for the library and binds "hllapi". Any exception raised while loading or binding is
    /// returned as its message rather than thrown.
    /// </summary>
    internal string Initialize( string pathDll, string functionName )
    {
      try{
        functionName = (functionName ?? "").Trim();
        if( functionName.Length == 0 ) functionName = "hllapi";

        pathDll = (pathDll ?? "").Trim();
        if( pathDll.Length == 0 ) pathDll = FindDll();
        if( pathDll.Length == 0 ) return "The library 'pcshll32.dll' was not found. Specify the path manually.";

        // The handle is kept in a field so Dispose can free it later.
        ThisLibrary = LoadLibrary( pathDll );
        var funcAddress = GetProcAddress( ThisLibrary, functionName );
        // Both delegates wrap the same address, and callers choose the one that matches how they
        // pass the data buffer.
        ThisFuncSB = System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<ThisFuncDelegateSB>(funcAddress);
        ThisFuncBytes = System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer<ThisFuncDelegateBytes>(funcAddress);
        return "";
      }catch( Exception ex ){
        return ex.Message;
      }
    }

    private IntPtr ThisLibrary = IntPtr.Zero;
    public ThisFuncDelegateSB ThisFuncSB = null;
    public ThisFuncDelegateBytes ThisFuncBytes = null;

    /// <summary>
    /// Both delegate shapes return the native call's return code as a uint.
    /// </summary>
    public delegate uint ThisFuncDelegateSB(out uint FunctionNumber,
                                            System.Text.StringBuilder DataString,
                                            out uint Length,
                                            out uint PSPosition );

    /// <summary>
    /// The array is marshalled as a pointer to its elements, so native code can write binary
    /// results into the caller's buffer.
    /// </summary>
    public delegate uint ThisFuncDelegateBytes(out uint FunctionNumber,
                                               [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPArray)]
                                               byte[] DataString,
                                               out uint Length,
                                               out uint PSPosition );

    /// <summary>
    /// Checks two fixed install paths first, then searches the x86 Program Files folder recursively
    /// and returns the first match. If nothing is found, or the search throws, for example on an
    /// unreadable folder, it returns an empty string.
    /// </summary>
    private string FindDll()
    {
      try{
        var pathDll = @"c:\Program Files (x86)\IBM\EHLLAPI\PCSHLL32.dll";
        if( System.IO.File.Exists( pathDll ) ) return pathDll;

        pathDll = @"c:\Program Files (x86)\IBM\Client Access\Emulator\PCSHLL32.dll";
        if( System.IO.File.Exists( pathDll ) ) return pathDll;

        string path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
        string[] files = System.IO.Directory.GetFiles( path, "PCSHLL32.dll", System.IO.SearchOption.AllDirectories);
        if( files.Length > 0 ) return files[0];
      }catch{}
      return "";
    }

    public void Dispose()
    {
      try{
        // Clearing the handle afterwards marks the library as released.
        FreeLibrary( ThisLibrary );
        ThisLibrary = IntPtr.Zero;
      }catch{}
    }

    /// <summary>
    /// Sends function 21 with an empty buffer and discards the return code; any failure is
    /// swallowed.
    /// </summary>
    internal void Reset()
    {
      try{
        StringBuilder DataString = new StringBuilder(0);
        uint FunctionNumber = 21; // Reset system
        uint Length = 0;
        uint PSPosition = 0;
        ThisFuncSB( out FunctionNumber,
                    DataString,
                    out Length,
                    out PSPosition );
      }catch{}
    }

    /// <summary>
    /// Sends the disconnect function through the same call shape as Reset, also ignoring the
    /// outcome.
    /// </summary>
    internal void Disconnect()
    {
      try{
        StringBuilder DataString = new StringBuilder(0);
        uint FunctionNumber = (uint)EHLLAPIFunctions.HA_DISCONNECT_PS;
        uint Length = 0;
        uint PSPosition = 0;
        ThisFuncSB( out FunctionNumber,
                    DataString,
                    out Length,
                    out PSPosition );
      }catch{}
    }

    /// <summary>
    /// Returns null when the return code is nonzero or the call throws; otherwise it parses the
    /// 20-byte buffer.
    /// </summary>
    internal QUERY_SESSION_RESULT QuerySession()
    {
      try{
        byte[] DataString = new byte[20];
        uint FunctionNumber = 22;  // Query Session
        uint Length = (uint)DataString.Length;
        uint PSPosition = 0;
        uint returnCode = ThisFuncBytes( out FunctionNumber,
                                         DataString,
                                         out Length,
                                         out PSPosition );
        if( returnCode != 0 ){
          return null;
        }
        return new QUERY_SESSION_RESULT( DataString );
      }catch{}
      return null;
    }

    /// <summary>
    /// Sends function 104 with a 28-byte buffer. Byte 0 holds the session ID and byte 4 is set to
    /// 2. An empty sessionID throws before the call, so nothing is sent.
    /// </summary>
    internal void WindowActivate( string sessionID )
    {
      try{
        byte[] DataString = new byte[28];
        // Only the first character is used, and the cast to byte keeps its low 8 bits.
        DataString[0] = (byte)sessionID[0];   // Session ID
        DataString[4] = 2;
        uint FunctionNumber = 104;
        uint Length = (uint)DataString.Length;
        uint PSPosition = 0;
        ThisFuncBytes( out FunctionNumber,
                       DataString,
                       out Length,
                       out PSPosition );
      }catch{}
    }
  }
}

namespace TerminalHelpers
{
  /// <summary>
  /// Reads rows and cols as 16-bit values at byte offsets 14 and 16 of the query buffer. If the
  /// array is null or too short, the exception is swallowed and both values stay 0.
  /// </summary>
  public class QUERY_SESSION_RESULT
  {
    public int rows { get;set; } = 0;
    public int cols { get;set; } = 0;

    public QUERY_SESSION_RESULT( byte[] data )
    {
      try{
        rows = System.BitConverter.ToInt16(data, 14);
        cols = System.BitConverter.ToInt16(data, 16);
      }catch{}
    }
  }
}
