/*
 * Builds a request that moves the cursor to the given position, sending no data.
 */
namespace TerminalHelpers
{
  public class HA_SET_CURSOR : HA_BASE
  {
    public HA_SET_CURSOR( int position )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_SET_CURSOR;
      this.DataString = "";
      this.Length = 0;  // Not used
      this.PSPosition = (uint)position;
    }
  }
}
