/*
 * Builds an initialize request whose data is the library path, with Length set to the path's
 * length; a null path gives empty data and a zero Length.
 */
using System.Linq;
using System.Text;

namespace TerminalHelpers
{
  public class HA_HOST_INITIALIZE : HA_BASE
  {
    public HA_HOST_INITIALIZE( string pathDll )
    {
      StringBuilder sb = new StringBuilder();
      sb.Append( pathDll );

      this.FunctionNumber = (uint)EHLLAPIFunctions.HA_HOST_INITIALIZE;
      this.DataString = sb.ToString();
      this.Length = (uint)sb.Length;
      this.PSPosition = 0;  // Not used.
    }
  }
}
