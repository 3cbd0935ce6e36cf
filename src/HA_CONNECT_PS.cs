/*
 * Builds a connect request whose data is the session ID, with Length set to that ID's length.
 */
namespace TerminalHelpers
{
  public class HA_CONNECT_PS : HA_BASE
  {
    public HA_CONNECT_PS( string sessionID )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_CONNECT_PS;
      this.DataString = sessionID;
      this.Length = (uint)sessionID.Length;
      this.PSPosition = 0;  // Not used.
    }
  }
}
