/*
 * Builds a disconnect request in which every parameter is empty or zero.
 */
namespace TerminalHelpers
{
  public class HA_DISCONNECT_PS : HA_BASE
  {
    public HA_DISCONNECT_PS()
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_DISCONNECT_PS;
      this.DataString = "";
      this.Length = 0;
      this.PSPosition = 0;
    }
  }
}
