using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json;
using Xunit;

// Each test starts its own copy of the program; on Windows a new copy closes the others.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TerminalHelpers.Tests
{
  /// <summary>
  /// Starts the built program as a parent does: its standard input and output are the pipes,
  /// passed as the handle IDs "0 1".
  /// </summary>
  internal sealed class HostProcess : IDisposable
  {
    // tests/bin/<Configuration>/net48 -> src/bin/<Configuration>/net48
    internal static readonly string Folder = Path.GetFullPath( Path.Combine(
      AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src", "bin",
      new DirectoryInfo( AppDomain.CurrentDomain.BaseDirectory ).Parent.Name, "net48" ) );

    internal readonly Process Process;

    internal HostProcess( string handleIDs = "0 1" )
    {
      var start = new ProcessStartInfo( "mono", "\"" + Path.Combine( Folder, "TerminalHelpers.Host.exe" ) + "\" " + handleIDs ){
        UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
      Process = Process.Start( start );
    }

    internal void Write( string line )
    {
      Process.StandardInput.WriteLine( line );
      Process.StandardInput.Flush();
    }

    internal HA_BASE Read()
    {
      var line = Process.StandardOutput.ReadLineAsync();
      Assert.True( line.Wait( TimeSpan.FromSeconds( 30 ) ), "no reply within 30 seconds" );
      return JsonConvert.DeserializeObject<HA_BASE>( line.Result );
    }

    internal HA_BASE Send( HA_BASE message )
    {
      Write( JsonConvert.SerializeObject( message ) );
      return Read();
    }

    public void Dispose()
    {
      if( !Process.HasExited ) Process.Kill();
      Process.Dispose();
    }
  }
}
