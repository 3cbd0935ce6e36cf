/*
 * Loads the emulator library into a started program, connects to session A and drives the screen,
 * cursor, field and wait commands, checking each reply's success, return code or text. Connected
 * keeps the order the program needs: initialize, then connect.
 */
using System.IO;
using Xunit;

namespace TerminalHelpers.Tests
{
  /// <summary>
  /// The session commands, run through the stand-in emulator library that the build puts beside
  /// the program (stubs/pcshll32.c).
  /// </summary>
  public class SessionTests
  {
    /// <summary>
    /// The library is built into the program's own folder, so Folder locates both.
    /// </summary>
    static readonly string StandIn = Path.Combine( HostProcess.Folder, "pcshll32.so" );

    /// <summary>
    /// Returns a host that is already connected, which the caller must dispose; the connect reply
    /// gives the screen as columns, rows.
    /// </summary>
    static HostProcess Connected()
    {
      var host = new HostProcess();
      Assert.True( host.Send( new HA_HOST_INITIALIZE( StandIn ) ).IsSuccess );
      Assert.Equal( "80,24", host.Send( new HA_CONNECT_PS( "A" ) ).DataString );
      return host;
    }

    [Fact]
    public void InitializeLoadsALibraryAndRefusesAFileThatIsNone()
    {
      using( var host = new HostProcess() ){
        // The config file exists but is no library, so loading fails; a later load still succeeds
        // on the same host.
        Assert.True( host.Send( new HA_HOST_INITIALIZE( Path.Combine( HostProcess.Folder, "TerminalHelpers.Host.exe.config" ) ) ).IsError );
        Assert.True( host.Send( new HA_HOST_INITIALIZE( StandIn ) ).IsSuccess );
      }
    }

    [Fact]
    public void ConnectRefusesAnUnknownSession()
    {
      using( var host = Connected() ){
        var reply = host.Send( new HA_CONNECT_PS( "B" ) );
        Assert.Equal( 1u, reply.ReturnCode );
        Assert.Equal( "Your program is not connected to a host session.", reply.ToString() );
      }
    }

    [Fact]
    public void WritesScreenTextAndReadsItBack()
    {
      using( var host = Connected() ){
        Assert.True( host.Send( new HA_COPY_STR_TO_PS( 1915, "Hello" ) ).IsSuccess );
        Assert.Equal( "Hello", host.Send( new HA_COPY_PS_TO_STR( 1915, 5 ) ).DataString );
        // The 80 by 24 screen has 1920 cells: five cells from 1915 end at 1919, but seven would
        // pass 1920, so the longer read fails.
        Assert.True( host.Send( new HA_COPY_PS_TO_STR( 1915, 7 ) ).IsError );

        // The text's own length is written, whatever Length says.
        Assert.True( host.Send( new HA_COPY_STR_TO_PS( 81, "AB" ){ Length = 0 } ).IsSuccess );
        // Cells after the two written ones read back as spaces.
        Assert.Equal( "AB   ", host.Send( new HA_COPY_PS_TO_STR( 81, 5 ) ).DataString );
      }
    }

    [Fact]
    public void SetsAndQueriesTheCursor()
    {
      using( var host = Connected() ){
        Assert.True( host.Send( new HA_SET_CURSOR( 161 ) ).IsSuccess );
        Assert.Equal( "161", host.Send( new HA_QUERY_CURSOR_LOC() ).DataString );
        Assert.True( host.Send( new HA_SET_CURSOR( 1921 ) ).IsError );
      }
    }

    [Fact]
    public void SendKeyTypesAtTheCursorAndSkipsKeyNames()
    {
      using( var host = Connected() ){
        host.Send( new HA_SET_CURSOR( 81 ) );
        // The @E pair is not typed, so A, B and C land in cells 81 to 83 as the cursor moves, and
        // 84 stays blank.
        Assert.True( host.Send( new HA_SENDKEY( "AB@EC" ) ).IsSuccess );
        Assert.Equal( "ABC ", host.Send( new HA_COPY_PS_TO_STR( 81, 4 ) ).DataString );
      }
    }

    [Fact]
    public void WritesAndReadsFields()
    {
      using( var host = Connected() ){
        Assert.True( host.Send( new HA_COPY_STR_TO_FIELD( 100, "Name" ) ).IsSuccess );
        // Position 90 lies in the same field as 100, and the field comes back padded, hence
        // TrimEnd.
        Assert.Equal( "Name", host.Send( new HA_COPY_FIELD_TO_STR( 90 ) ).DataString.TrimEnd() );
        Assert.True( host.Send( new HA_COPY_STR_TO_FIELD( 170, "Zip" ){ Length = 0 } ).IsSuccess );
        Assert.Equal( "Zip", host.Send( new HA_COPY_FIELD_TO_STR( 170 ) ).DataString.TrimEnd() );

        // The two host field commands take no position and act on the field under the cursor.
        host.Send( new HA_SET_CURSOR( 250 ) );
        Assert.True( host.Send( new HA_HOST_SET_FIELD( "City" ) ).IsSuccess );
        Assert.Equal( "City", host.Send( new HA_HOST_GET_FIELD() ).DataString.TrimEnd() );
      }
    }

    [Fact]
    public void WaitsForTextAndTimesOut()
    {
      using( var host = Connected() ){
        host.Send( new HA_COPY_STR_TO_PS( 1, "Ready" ) );
        Assert.True( host.Send( new HA_HOST_WAIT_STR_POS( 1, "READY", false, 5 ) ).IsSuccess );
        // Position 40 lies in the field holding the text written at 1.
        Assert.True( host.Send( new HA_HOST_WAIT_FIELD_POS( 40, "ready", false, 5 ) ).IsSuccess );
        Assert.Equal( "Wait text at position failed timeout", host.Send( new HA_HOST_WAIT_STR_POS( 1, "Never", false, 1 ) ).DataString );
      }
    }

    [Fact]
    public void SessionCommandsFailAfterDisconnect()
    {
      using( var host = Connected() ){
        Assert.True( host.Send( new HA_DISCONNECT_PS() ).IsSuccess );
        // After disconnect the screen read gets code 1, the same not-connected code as the refused
        // connect.
        Assert.Equal( 1u, host.Send( new HA_COPY_PS_TO_STR( 1, 5 ) ).ReturnCode );
        Assert.Equal( "Error copy string to field Name", host.Send( new HA_COPY_STR_TO_FIELD( 1, "Name" ) ).DataString );
      }
    }
  }
}
