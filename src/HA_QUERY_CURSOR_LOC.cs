/*
 * Builds a cursor-location query; only the function number is set, and the data, length and
 * position stay empty.
 */
namespace TerminalHelpers
{
  public class HA_QUERY_CURSOR_LOC : HA_BASE
  {
    public HA_QUERY_CURSOR_LOC()
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_QUERY_CURSOR_LOC;
      this.DataString = "";
      this.Length = 0;  // Not used
      this.PSPosition = 0; // Not used
    }
  }
}
