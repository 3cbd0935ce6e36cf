/*
 * Builds a set-field request whose data is the given text, with Length set to that text's length.
 */
namespace TerminalHelpers
{
  public class HA_HOST_SET_FIELD : HA_BASE
  {
    public HA_HOST_SET_FIELD( string text )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_HOST_SET_FIELD;
      this.DataString = text;
      this.Length = (uint)text.Length;
      this.PSPosition = 0;  // Not used.
    }
  }
}
