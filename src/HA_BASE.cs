/*
 * Defines the request and result object shared by every terminal function call: FunctionNumber,
 * DataString, Length and PSPosition hold the call's parameters, ReturnCode holds its outcome, and
 * MatchCase and TimeoutSec carry the options for wait requests. Each request class below sets
 * these fields in its constructor. The whole object moves as JSON through Serialize and
 * Deserialize. The static factories build results, with 100000 for managed errors and 100001 for
 * I/O errors.
 */
using System;

namespace TerminalHelpers
{
  public class HA_BASE
  {
    public uint FunctionNumber { get; set; } = 0;
    public string DataString { get; set; } = "";
    public uint Length { get; set; } = 0;
    public uint PSPosition { get; set; } = 0;
    public uint ReturnCode { get; set; } = 0;
    public bool MatchCase { get; set; } = false;
    public int TimeoutSec { get; set; } = 0;

    /// <summary>
    /// JsonIgnore keeps the computed flags out of the JSON, so only the stored fields travel.
    /// </summary>
    [Newtonsoft.Json.JsonIgnore]
    public bool IsError => ReturnCode != 0;

    [Newtonsoft.Json.JsonIgnore]
    public bool IsIOError => ReturnCode == 100001;

    [Newtonsoft.Json.JsonIgnore]
    public bool IsSuccess => ReturnCode == 0;

    internal string Serialize()
    {
      return Newtonsoft.Json.JsonConvert.SerializeObject(this);
    }

    /// <summary>
    /// Returns null instead of throwing when the text is not valid JSON.
    /// </summary>
    internal static HA_BASE Deserialize( string jsontext )
    {
      try{
        return Newtonsoft.Json.JsonConvert.DeserializeObject<HA_BASE>( jsontext );
      }catch{}
      return null;
    }

    public override string ToString()
    {
      if( ReturnCode == 1 ) return "Your program is not connected to a host session.";
      return DataString ?? "";
    }

    internal static HA_BASE Error( Exception ex )
    {
      return new HA_BASE(){ ReturnCode=100000, DataString=ex.Message };
    }

    internal static HA_BASE Error( string text )
    {
      return new HA_BASE(){ ReturnCode=100000, DataString=text };
    }

    internal static HA_BASE Success( string text = "" )
    {
      return new HA_BASE(){ ReturnCode=0, DataString=text };
    }

    internal static HA_BASE IOError()
    {
      return new HA_BASE(){ ReturnCode=100001 };
    }

    /// <summary>
    /// A zero result becomes Success(""), so textError is dropped whenever the call succeeded.
    /// </summary>
    internal static HA_BASE FromResult( uint result, string textError )
    {
      if( result == 0 ) return Success("");
      return new HA_BASE(){ ReturnCode = result, DataString=textError };
    }

    /// <summary>
    /// Copies all seven stored fields into a new object, so changing the copy leaves the original
    /// untouched.
    /// </summary>
    internal HA_BASE Copy()
    {
      return new HA_BASE(){ DataString = string.Copy( this.DataString ),
                            FunctionNumber = this.FunctionNumber,
                            Length = this.Length,
                            PSPosition = this.PSPosition,
                            ReturnCode = this.ReturnCode,
                            MatchCase = this.MatchCase,
                            TimeoutSec = this.TimeoutSec };

    }
  }
}
