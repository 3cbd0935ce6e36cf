/*
 * Builds a get-field request; only the function number matters, and the data, length and position
 * stay empty.
 */
namespace TerminalHelpers
{
  public class HA_HOST_GET_FIELD : HA_BASE
  {
    public HA_HOST_GET_FIELD()
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_HOST_GET_FIELD;
      this.DataString = "";
      this.Length = 0;  // Not used
      this.PSPosition = 0;  // Not used.
    }
  }
}
