/*
 * Builds a request that copies the field at a given screen position, sending no data and a zero
 * length.
 */
using System;

namespace TerminalHelpers
{
  public class HA_COPY_FIELD_TO_STR : HA_BASE
  {
    public HA_COPY_FIELD_TO_STR( int position )
    {
      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_COPY_FIELD_TO_STR;
      this.DataString = "";
      this.Length = 0;
      this.PSPosition = (uint)position;
    }
  }
}
