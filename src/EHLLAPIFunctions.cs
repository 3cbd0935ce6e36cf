namespace TerminalHelpers
{
  /// <summary>
  /// The function numbers that the HA_* messages carry in FunctionNumber. Numbers below 1000 are
  /// EHLLAPI's own; 1000 and up are served by this program.
  /// </summary>
  public enum EHLLAPIFunctions : uint
  {
    HA_CONNECT_PS = 1,
    HA_DISCONNECT_PS = 2,
    HA_SENDKEY = 3,
    HA_QUERY_CURSOR_LOC = 7,
    HA_COPY_PS_TO_STR = 8,
    HA_COPY_STR_TO_PS = 15,
    HA_FIND_FIELD_POS = 31,
    HA_FIND_FIELD_LEN = 32,
    HA_COPY_STR_TO_FIELD = 33,
    HA_COPY_FIELD_TO_STR = 34,
    HA_SET_CURSOR = 40,
    HA_HOST_INITIALIZE = 1000,
    HA_HOST_SET_FIELD = 1001,
    HA_HOST_GET_FIELD = 1002,
    HA_HOST_WAIT_STR_POS = 1003,
    HA_HOST_WAIT_FIELD_POS = 1004
  }
}
