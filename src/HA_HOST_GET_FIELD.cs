namespace TerminalHelpers
{
  public class HA_HOST_GET_FIELD : HA_BASE
  {
    /// <summary>
    /// Carries no position or text. Only FunctionNumber is set.
    /// </summary>
    public HA_HOST_GET_FIELD()
    {
      this.FunctionNumber = 1002;  // Host Get Field
      this.DataString = "";
      this.Length = 0;  // Not used
      this.PSPosition = 0;  // Not used.
    }
  }
}
