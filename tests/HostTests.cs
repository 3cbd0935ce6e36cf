/*
 * Starts the program per test and checks, through its JSON replies and its exit, how it handles
 * bad lines, unknown functions, commands before initialization, Close, a closed input and a
 * missing handle ID.
 */
using Xunit;

namespace TerminalHelpers.Tests
{
  public class HostTests
  {
    [Fact]
    public void ServesLinesInOrderAndEndsOnClose()
    {
      using( var host = new HostProcess() ){
        // All four lines go out before any read, so the three replies read below must follow the
        // order of the lines.
        host.Write( "not json" );
        host.Write( "{\"FunctionNumber\":999}" );
        host.Write( Newtonsoft.Json.JsonConvert.SerializeObject( new HA_QUERY_CURSOR_LOC() ) );
        host.Write( "Close" );

        var reply = host.Read();
        Assert.Equal( 100000u, reply.ReturnCode );
        Assert.Equal( "Error desrialize", reply.DataString );
        reply = host.Read();
        Assert.True( reply.IsSuccess );
        Assert.Equal( "", reply.DataString );
        Assert.Equal( "Library is not initialized", host.Read().DataString );
        Assert.True( host.Process.WaitForExit( 10000 ) );
      }
    }

    [Fact]
    public void EndsWhenTheParentClosesItsEnd()
    {
      using( var host = new HostProcess() ){
        // Closing the input gives the program end of input, which must end it just as a Close line
        // does.
        host.Process.StandardInput.Close();
        Assert.True( host.Process.WaitForExit( 10000 ) );
      }
    }

    [Fact]
    public void ExitsAtOnceWithoutBothHandleIDs()
    {
      // With a single ID the program writes nothing before it exits.
      using( var host = new HostProcess( "0" ) ){
        Assert.True( host.Process.WaitForExit( 10000 ) );
        Assert.Null( host.Process.StandardOutput.ReadLine() );
      }
    }

    [Fact]
    public void InitializeWithABlankPathFindsNoLibraryHere()
    {
      using( var host = new HostProcess() ){
        var reply = host.Send( new HA_HOST_INITIALIZE( "" ) );
        Assert.True( reply.IsError );
        Assert.Equal( "The library 'pcshll32.dll' was not found. Specify the path manually.", reply.DataString );
      }
    }
  }
}
