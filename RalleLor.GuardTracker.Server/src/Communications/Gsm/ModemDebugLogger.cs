/*
 * Forwards modem debug output to connected clients: each public method prepares its text and hands
 * it to OnModemDebugLog, which calls the clients' modem-pool callback with the modem id, the text
 * and a comment flag. Plain text and raw data go out with the flag false. Comments get a local
 * time prefix and go out with the flag true.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
    //------------------------------------------------------------------------------
    internal class ModemDebugLogger
    {
        //-----------------------------------------------------
        private readonly ObjectId modemId;
        private readonly IClientInvoker clientInvoker;

        //-----------------------------------------------------
        public ModemDebugLogger( ObjectId modemId, IClientInvoker clientInvoker )
        {
            this.clientInvoker = clientInvoker;
            this.modemId = modemId;
        }

        //-----------------------------------------------------
        public void AddDebugText( string text )
        {
            // An empty string makes the index -1 and throws, as does null. Text not ending in a
            // carriage return gets one, e.g. "AT" becomes "AT\r", while "OK\r" is sent unchanged.
            if( text[text.Length - 1] != '\r' )
                text += "\r";

            OnModemDebugLog( text, false );
        }

        //-----------------------------------------------------
        public void AddDebugData( string data )
        {
            // Unlike AddDebugText, null or empty data is dropped quietly and nothing is sent.
            if( string.IsNullOrEmpty( data ) )
                return;

            OnModemDebugLog( data, false );
        }

        //-----------------------------------------------------
        public void AddDebugComment( string text )
        {
            string time = DateTime.Now.ToString( "HH:mm:ss.fff" );

            // Produces e.g. "14:03:07.125 - hdr: Port error detected\r". The \r is always
            // appended, without the check AddDebugText makes.
            string data = $"{time} - {text}\r";
            OnModemDebugLog( data, true );
        }

        //-----------------------------------------------------
        public void AddPortErrorDebugComment( string header )
        {
            AddDebugComment( header + ": Port error detected" );
        }

        //-----------------------------------------------------
        private void OnModemDebugLog( string text, bool isComment )
        {
            // The modemId captured at construction tags every message, so clients can tell which
            // modem it came from.
            clientInvoker.InvokeCall( client =>
                client.ModemPoolCallback.OnModemDebugLog( modemId, text, isComment )
            );
        }
    }
}
