/*
 * Runs the request loop of a child host process: JSON commands arrive one per line on an inbound
 * anonymous pipe, and each one gets a single serialized result line back on an outbound pipe.
 * Start must run first. It opens both pipe ends from handle strings and starts a background thread
 * for the read loop. The loop passes each line to ProcessedCommand, which picks a handler by
 * function number. The handlers call the loaded terminal library through ThisFuncSB. The library
 * instance in cEHLLAPI is created by the initialize command and shared by every other handler.
 * Until it exists, those handlers return an error. Stop closes the pipes and releases the library.
 */
using System;
using System.Threading;
using System.IO;
using System.IO.Pipes;
using TerminalHelpers;
using System.Text;


namespace TerminalHelpers.Host
{

    /// <summary>
    /// Every command handler runs on the reader thread, one command at a time, so the handlers
    /// never run at once with each other.
    /// </summary>
    class ClassWork
    {
        /// <summary>
        /// The names are crossed with the parent's: PipeReceiver reads from the parent's sending
        /// end, and PipeSender writes to the parent's receiving end.
        /// </summary>
        AnonymousPipeClientStream PipeSender = null;
        AnonymousPipeClientStream PipeReceiver = null;

        /// <summary>
        /// AutoFlush is switched on in Start so that each reply line reaches the parent as soon as
        /// it is written, not when the buffer fills.
        /// </summary>
        StreamWriter PipeSenderStream = null;
        StreamReader PipeReceiverStream = null;

        Thread PipeReceiverThread = null;

        /// <summary>
        /// Stays null until an initialize command arrives; each later initialize command disposes
        /// it and replaces it.
        /// </summary>
        ClassEHLLAPI cEHLLAPI = null;

        public ClassWork()
        {

        }

        /// <summary>
        /// parentSenderID names the handle of the parent's writing end, so it opens the In side;
        /// parentReceiverID opens the Out side. Exceptions are swallowed, which can leave some
        /// fields null; Stop checks each one for null.
        /// </summary>
        internal void Start(string parentSenderID, string parentReceiverID)
        {
            try
            {
                PipeReceiver = new AnonymousPipeClientStream(PipeDirection.In, parentSenderID);
                PipeSender = new AnonymousPipeClientStream(PipeDirection.Out, parentReceiverID);

                PipeSenderStream = new StreamWriter(PipeSender);
                PipeSenderStream.AutoFlush = true;

                PipeReceiverStream = new StreamReader(PipeReceiver);

                PipeReceiverThread = new Thread(this.PipeReceiverProcessed);
                PipeReceiverThread.SetApartmentState(ApartmentState.STA);

                // A background thread does not keep the process alive after Main has called Stop
                // and returned.
                PipeReceiverThread.IsBackground = true;
                PipeReceiverThread.Start();
            }
            catch
            {
            }

        }
        /// <summary>
        /// Closes each writer or reader before its pipe, then resets and disposes the library. Each
        /// field is set to null after use, so a second call skips everything already released.
        /// </summary>
        internal void Stop()
        {
            try
            {

                if (PipeSenderStream != null)
                {
                    PipeSenderStream.Close();
                    PipeSenderStream = null;
                }
                if (PipeSender != null)
                {
                    PipeSender.Close();
                    PipeSender = null;
                }

                if (PipeReceiverStream != null)
                {
                    PipeReceiverStream.Close();
                    PipeReceiverStream = null;
                }
                if (PipeReceiver != null)
                {
                    PipeReceiver.Close();
                    PipeReceiver = null;
                }

                if (cEHLLAPI != null)
                {
                    cEHLLAPI.Reset();
                    cEHLLAPI.Dispose();
                    cEHLLAPI = null;
                }


            }
            catch
            {
            }

        }
        /// <summary>
        /// Reads one request and writes one reply, in turn, so replies come back in the same order
        /// as the requests.
        /// </summary>
        void PipeReceiverProcessed()
        {
            try
            {
                while (true)
                {
                    string commandJson = PipeReceiverStream.ReadLine();

                    // ReadLine gives null once the parent has closed its writing end.
                    if ( commandJson == null ) break;

                    // The plain line "Close" is a control message. It is checked before any JSON
                    // parsing, so it never reaches ProcessedCommand.
                    if ( commandJson == "Close" ) break;

                    HA_BASE result = ProcessedCommand(commandJson);
                    PipeSenderStream.WriteLine(result.Serialize());

                }

                // Ends Application.Run in Main, which then calls Stop on this object.
                System.Windows.Forms.Application.Exit();
            }
            catch 
            {
                // A failed read or reply, such as a reply to a parent that has closed its end, ends
                // the program the same way.
                System.Windows.Forms.Application.Exit();
            }
        }
        /// <summary>
        /// Any exception turns into an error result, so the loop always has a reply to serialize.
        /// </summary>
        HA_BASE ProcessedCommand(string jsontext)
        {
            try
            {
                HA_BASE ha_base = HA_BASE.Deserialize(jsontext);
                // A line that deserializes to null gets an error reply, and no handler is called.
                if ( ha_base == null ) return HA_BASE.Error("Error desrialize");
                if ( ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_HOST_INITIALIZE)
                    return Processed_HA_HOST_INITIALIZE(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_CONNECT_PS)
                    return Processed_HA_CONNECT_PS(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_DISCONNECT_PS)
                    return Processed_HA_DISCONNECT_PS(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_QUERY_CURSOR_LOC)
                    return Processed_HA_QUERY_CURSOR_LOC(ha_base);

                if ( ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_SET_CURSOR)
                    return Processed_HA_SET_CURSOR(ha_base);

                if ( ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_COPY_PS_TO_STR)
                    return Processed_HA_COPY_PS_TO_STR(ha_base);

                if ( ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_COPY_FIELD_TO_STR)
                    return Processed_HA_COPY_FIELD_TO_STR(ha_base);

                if ( ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_COPY_STR_TO_PS)
                    return Processed_HA_COPY_STR_TO_PS(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_COPY_STR_TO_FIELD)
                    return Processed_HA_COPY_STR_TO_FIELD(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_HOST_SET_FIELD)
                    return Processed_HA_HOST_SET_FIELD(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_HOST_GET_FIELD)
                    return Processed_HA_HOST_GET_FIELD(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_SENDKEY)
                    return Processed_HA_SENDKEY(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_HOST_WAIT_STR_POS)
                    return Processed_HA_HOST_WAIT_STR_POS(ha_base);

                if (ha_base.FunctionNumber == (uint)EHLLAPIFunctions.HA_HOST_WAIT_FIELD_POS)
                    return Processed_HA_HOST_WAIT_FIELD_POS(ha_base);

                // A function number that none of the checks above match gets an empty success
                // reply, not an error.
                return HA_BASE.Success("");

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        /// <summary>
        /// Polls the screen once a second until the trimmed text at PSPosition equals the trimmed
        /// DataString. The text is lowercased on both sides when MatchCase is false. Example: with
        /// the wanted text " Ready" and the screen giving "READY   " under MatchCase false, both
        /// become "ready" and the wait ends. A TimeoutSec of 0 or less means 60 seconds.
        /// </summary>
        HA_BASE Processed_HA_HOST_WAIT_STR_POS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
                int timeout = message.TimeoutSec;
                if (timeout <= 0) timeout = 60;

                string wantText = message.DataString.Trim();
                if (message.MatchCase == false) wantText = wantText.ToLower();

                while (true)
                {
                    // Uses the COPY_PS_TO_STR handler, so message.Length sets how many characters
                    // are compared. Any error from that read, such as a missing library, ends the
                    // wait at once.
                    HA_BASE result = Processed_HA_COPY_PS_TO_STR(message.Copy());
                    if (result.IsError) return result;

                    string resultString = result.DataString.Trim();
                    if (message.MatchCase == false) resultString = resultString.ToLower();

                    if ( wantText == resultString)
                    {
                        break;
                    }

                    // The elapsed time is checked only after a failed compare, so at least one
                    // read always happens. With 60 seconds, the last read can come up to about a
                    // second past the limit.
                    if (timer.Elapsed.TotalSeconds > timeout) return HA_BASE.Error("Wait text at position failed timeout");

                    Thread.Sleep(1000); //1 second wait

                    

                }


                return HA_BASE.Success("");

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

        /// <summary>
        /// Works the same way as the text wait, but reads with the COPY_FIELD_TO_STR handler. The
        /// compare therefore uses the field text the library returns for PSPosition, and
        /// message.Length plays no part.
        /// </summary>
        HA_BASE Processed_HA_HOST_WAIT_FIELD_POS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                System.Diagnostics.Stopwatch timer = System.Diagnostics.Stopwatch.StartNew();
                int timeout = message.TimeoutSec;
                if (timeout <= 0) timeout = 60;

                string wantText = message.DataString.Trim();
                if (message.MatchCase == false) wantText = wantText.ToLower();

                while (true)
                {
                    HA_BASE result = Processed_HA_COPY_FIELD_TO_STR(message.Copy());
                    if (result.IsError) return result;

                    string resultString = result.DataString.Trim();
                    if (message.MatchCase == false) resultString = resultString.ToLower();

                    if ( wantText == resultString)
                    {
                        break;
                    }

                    if (timer.Elapsed.TotalSeconds > timeout) return HA_BASE.Error("Wait field at position failed timeout");

                    Thread.Sleep(1000); //1 second wait

                    

                }


                return HA_BASE.Success("");

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        HA_BASE Processed_HA_SENDKEY(string message)
        {
            return Processed_HA_SENDKEY(new HA_BASE() { DataString = message });
        }
        /// <summary>
        /// Sends DataString as keystrokes. Length only sets the starting capacity of the buffer,
        /// which grows if the text is longer. If Length does not fit in an int, the cast gives a
        /// negative capacity, and the exception that follows becomes an error result.
        /// </summary>
        HA_BASE Processed_HA_SENDKEY(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(message.DataString, (int)message.Length);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_SENDKEY;
                uint tmpLen = (uint)sb.Length;
                // The length is the text length, as in the string writes below.
                uint tmpPos = 0; //Position must be 0
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                return HA_BASE.FromResult(rc, "Error send key " + message.DataString);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        /// <summary>
        /// Reads the field at the current cursor. The cursor position is fetched, parsed back from
        /// its decimal string and written over message.PSPosition, so any position the caller sent
        /// is ignored. Example: a reply of "81" gives a field read at 81. A position of 0 is
        /// treated as a failed query.
        /// </summary>
        HA_BASE Processed_HA_HOST_GET_FIELD(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                HA_BASE resultQuery = Processed_HA_QUERY_CURSOR_LOC(message.Copy());
                if (resultQuery.IsError) return resultQuery;

                message.PSPosition = Convert.ToUInt32(resultQuery.DataString);
                if (message.PSPosition == 0) return HA_BASE.Error("Error query cursor location");

                return Processed_HA_COPY_FIELD_TO_STR(message);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

        /// <summary>
        /// Writes DataString into the field at the current cursor. The position is found the same
        /// way as in the field read above, and a position of 0 gives an error.
        /// </summary>
        HA_BASE Processed_HA_HOST_SET_FIELD(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                HA_BASE resultQuery = Processed_HA_QUERY_CURSOR_LOC(message.Copy());
                if (resultQuery.IsError) return resultQuery;

                message.PSPosition = Convert.ToUInt32(resultQuery.DataString);
                if (message.PSPosition == 0) return HA_BASE.Error("Error query cursor location");

                return Processed_HA_COPY_STR_TO_FIELD(message);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        /// <summary>
        /// Writes DataString into the field at PSPosition.
        /// </summary>
        HA_BASE Processed_HA_COPY_STR_TO_FIELD(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(message.DataString, (int)message.Length);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_COPY_STR_TO_FIELD;
                // The length passed is the text length, whatever Length asks for. Example: "ABC"
                // with Length 10 passes 3.
                uint tmpLen = (uint)sb.Length;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                return HA_BASE.FromResult(rc, "Error copy string to field " + message.DataString);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        HA_BASE Processed_HA_FIND_FIELD_LEN(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(2);
                sb.Append("  ");
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_FIND_FIELD_LEN;
                uint tmpLen = (uint)sb.Capacity;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE returnResult = HA_BASE.FromResult(rc, "Error find field length " + message.DataString);
                if (returnResult.IsError) return returnResult;

                returnResult.DataString = string.Format("{0}", tmpLen);

                return returnResult;

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        HA_BASE Processed_HA_FIND_FIELD_POS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(2);
                sb.Append("  ");
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_FIND_FIELD_POS;
                uint tmpLen = (uint)sb.Capacity;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE returnResult = HA_BASE.FromResult(rc, "Error find field pos " + message.DataString);
                if (returnResult.IsError) return returnResult;

                returnResult.DataString = string.Format("{0}", tmpLen);

                return returnResult;

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

        /// <summary>
        /// Writes DataString to the screen at PSPosition. The length passed follows the same
        /// text-length rule as the field write.
        /// </summary>
        HA_BASE Processed_HA_COPY_STR_TO_PS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                // Length only sets the starting buffer capacity; the buffer grows to hold any
                // longer text.
                StringBuilder sb = new StringBuilder(message.DataString, (int)message.Length);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_COPY_STR_TO_PS;
                uint tmpLen = (uint)sb.Length;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                return HA_BASE.FromResult(rc, "Error copy string to ps " + message.DataString);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        /// <summary>
        /// Passes the full 4000-character capacity as the length. After the call, the value left in
        /// tmpLen is the number of characters returned. If that count is larger than the buffer's
        /// length, ToString throws, and the exception becomes an error result.
        /// </summary>
        HA_BASE Processed_HA_COPY_FIELD_TO_STR(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(4000);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_COPY_FIELD_TO_STR;
                uint tmpLen = (uint)sb.Capacity;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE returnResult = HA_BASE.FromResult(rc, "Error copy field to string " + message.DataString);
                if (returnResult.IsError) return returnResult;
                returnResult.DataString = sb.ToString(0, (int)tmpLen) ?? "";


                return returnResult;

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }
        /// <summary>
        /// Reads message.Length characters from PSPosition and returns exactly that many from the
        /// buffer. Example: Length 5 at position 1 returns the first five screen characters. A
        /// Length larger than what the buffer holds makes ToString throw, which becomes an error
        /// result.
        /// </summary>
        HA_BASE Processed_HA_COPY_PS_TO_STR(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(4000);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_COPY_PS_TO_STR;
                uint tmpLen = message.Length;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE returnResult = HA_BASE.FromResult(rc, "Error copy ps to string " + message.DataString);
                if (returnResult.IsError) return returnResult;
                returnResult.DataString = sb.ToString(0, (int)message.Length) ?? "";

                return returnResult;

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

        /// <summary>
        /// The cursor position comes back in tmpLen, not in the buffer, so a buffer with zero
        /// capacity is enough. The position is returned as a decimal string, which the field
        /// handlers parse with Convert.ToUInt32.
        /// </summary>
        HA_BASE Processed_HA_QUERY_CURSOR_LOC(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(0);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_QUERY_CURSOR_LOC;
                uint tmpLen = (uint)sb.Capacity;
                uint tmpPos = 0;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE result = HA_BASE.FromResult(rc, "Error query cursor location " + message.DataString);
                if (result.IsError) return result;
                result.DataString = string.Format("{0}", tmpLen);

                return result;

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }


        /// <summary>
        /// Moves the cursor to PSPosition; no text is passed.
        /// </summary>
        HA_BASE Processed_HA_SET_CURSOR(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                StringBuilder sb = new StringBuilder(0);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_SET_CURSOR;
                uint tmpLen = (uint)sb.Capacity; //Must be 0
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                return HA_BASE.FromResult(rc, "Error set cursor " + message.DataString);

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

        /// <summary>
        /// Keeps the library instance, so a later connect command works without a new initialize.
        /// </summary>
        HA_BASE Processed_HA_DISCONNECT_PS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");
                cEHLLAPI.Disconnect();
                cEHLLAPI.Reset();

                return HA_BASE.Success("");
            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }
        }
        /// <summary>
        /// Drops any current session before connecting, so connecting again switches sessions.
        /// DataString names the session, and the buffer's starting capacity of 4 grows if the name
        /// is longer. On success it reports the screen size as "cols,rows", for example "80,24". If
        /// the session query returns null, an error is returned even though the connection stays
        /// open.
        /// </summary>
        HA_BASE Processed_HA_CONNECT_PS(HA_BASE message)
        {
            try
            {
                if (cEHLLAPI == null || cEHLLAPI.ThisFuncSB == null) return HA_BASE.Error("Library is not initialized");

                cEHLLAPI.Disconnect();
                cEHLLAPI.Reset();

                StringBuilder sb = new StringBuilder(message.DataString, 4);
                uint tmpFunc = (uint)EHLLAPIFunctions.HA_CONNECT_PS;
                uint tmpLen = message.Length;
                uint tmpPos = message.PSPosition;
                uint rc = cEHLLAPI.ThisFuncSB(out tmpFunc, sb, out tmpLen, out tmpPos);
                HA_BASE result = HA_BASE.FromResult(rc, "Error connection to session " + message.DataString);
                if (result.IsError) return result;

                //Active session window
                cEHLLAPI.WindowActivate(message.DataString);

                QUERY_SESSION_RESULT querySession = cEHLLAPI.QuerySession();
                if (querySession == null) return HA_BASE.Error("Error query session status");

                result.DataString = string.Format("{0},{1}", querySession.cols, querySession.rows);



                return result;
            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }
        }

        /// <summary>
        /// DataString is the path of the library file. Any earlier instance is reset and disposed
        /// before a new one is made. Initialize returns an empty string on success; any other text
        /// is sent back as the error message.
        /// </summary>
        HA_BASE Processed_HA_HOST_INITIALIZE(HA_BASE message)
        {
            try
            {
                string pathDll = message.DataString;

                if (cEHLLAPI != null)
                {
                    cEHLLAPI.Reset();
                    cEHLLAPI.Dispose();
                    cEHLLAPI = null;
                }
                cEHLLAPI = new ClassEHLLAPI();
                string result = cEHLLAPI.Initialize(pathDll, "");

                if (result.Length > 0) return HA_BASE.Error(result);

                return HA_BASE.Success("");

            }
            catch (Exception ex)
            {
                return HA_BASE.Error(ex);
            }

        }

    }
}
