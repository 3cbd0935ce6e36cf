/*
 * Builds a request that writes text onto the screen at a position, with Length set to the text's
 * length.
 */
using System;

namespace TerminalHelpers
{
  public class HA_COPY_STR_TO_PS : HA_BASE
  {
    public HA_COPY_STR_TO_PS( int position, string text )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_COPY_STR_TO_PS;
      this.DataString = text;
      this.Length = (uint)text.Length;
      this.PSPosition = (uint)position;
    }
  }
}
