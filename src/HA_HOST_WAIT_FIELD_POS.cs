/*
 * Builds a request that waits for a field at a position, carrying the text, its length, the
 * match-case flag and the timeout in seconds.
 */
namespace TerminalHelpers
{
  public class HA_HOST_WAIT_FIELD_POS : HA_BASE
  {
    public HA_HOST_WAIT_FIELD_POS( int position, string text, bool matchCase, int timeoutSec )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_HOST_WAIT_FIELD_POS;
      this.DataString = text;
      this.Length = (uint)text.Length;
      this.PSPosition = (uint)position;
      this.MatchCase = matchCase;
      this.TimeoutSec = timeoutSec;
    }
  }
}
