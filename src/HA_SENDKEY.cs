/*
 * Builds a send-key request whose data is the key text, with Length set to that text's length.
 */
namespace TerminalHelpers
{
  public class HA_SENDKEY : HA_BASE
  {
    public HA_SENDKEY( string text )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_SENDKEY;
      this.DataString = text;
      this.Length = (uint)text.Length;
      this.PSPosition = 0;  // Not used
    }
  }
}
