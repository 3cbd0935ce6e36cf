/*
 * Builds a request that copies a span of the screen, given by a start position and a length, into
 * text.
 */
using System;

namespace TerminalHelpers
{
  public class HA_COPY_PS_TO_STR : HA_BASE
  {
    public HA_COPY_PS_TO_STR( int position, int length )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_COPY_PS_TO_STR;
      this.DataString = "";
      this.Length = (uint)length;
      this.PSPosition = (uint)position;
    }
  }
}
