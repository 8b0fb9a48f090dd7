/*
 * Drives a GSM modem over a serial port using AT commands. InitAsync opens the port, starts a
 * DataReader on it and sets the modem up; the other public methods then issue calls, hang-ups, SMS
 * and data exchanges. Every exchange goes through SendCmdCoreAsync, which writes a command with
 * WriteDataAsync and then lets ReadDataAsync collect text until DetectRC recognises a final result
 * code, a validator accepts the text, or the time runs out. The port, the reader and the probed
 * SMS delete mode are instance state shared by all calls, so exchanges on one instance are meant
 * to run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Communications;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.Communications.Gsm.Hardware;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.DataRead;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    internal class GsmModem
    {
        /// <summary>
        /// Pause in milliseconds that WriteDataAsync waits before every write.
        /// </summary>
        private const int writeDelay = 500;
        /// <summary>
        /// Default time in milliseconds for collecting a reply.
        /// </summary>
        private const int readDelayDefault = 3000;
        /// <summary>
        /// Default number of attempts for a command, and for the start-up AT probe.
        /// </summary>
        private const int tryCountDefault = 3;

        #region Regular expressions
        
        /// <summary>
        /// Final result codes end with a carriage return, so a partial line such as "OK" without it
        /// does not count as complete.
        /// </summary>
        private static readonly Regex regexOk = new Regex(@"OK\r");
        /// <summary>
        /// Matches a '&gt;' anywhere in the collected text; this is the SMS text prompt.
        /// </summary>
        private static readonly Regex regexArrow = new Regex(@">");
        private static readonly Regex regexError = new Regex(@"ERROR\r");
        private static readonly Regex regexErrorCMS = new Regex(@"\+CMS ERROR:\s?\d+\r");
        private static readonly Regex regexErrorCME = new Regex(@"\+CME ERROR:\s?\d+\r");
        /// <summary>
        /// Has no trailing \r, so it also matches lines such as "CONNECT 9600".
        /// </summary>
        private static readonly Regex regexConnect = new Regex(@"CONNECT");
        private static readonly Regex regexNoCarrier = new Regex(@"NO CARRIER\r");
        private static readonly Regex regexBusy = new Regex(@"BUSY\r");
        private static readonly Regex regexNoAnswer = new Regex(@"NO ANSWER\r");
        private static readonly Regex regexNoDialTone = new Regex(@"NO DIALTONE\r");
        /// <summary>
        /// Test replies for the three SMS delete command variants; InitDeleteSmsMode uses them to
        /// check which variant the modem supports.
        /// </summary>
        private static readonly Regex regexCheckCMGD = new Regex(@"\+CMGD:\s?\(\d-\d{1,3}\),\s?\(\d-\d\)\r");
        private static readonly Regex regexCheckCMGDA = new Regex(@"\+CMGDA:\s?\(\d-\d\)\r");
        private static readonly Regex regexCheckQMGDA = new Regex(@"\+QMGDA:\s?\(\d-\d\)\r");
        /// <summary>
        /// Captures the signal level, the first number of a +CSQ line.
        /// </summary>
        private static readonly Regex regexCSQ = new Regex(@"\+CSQ:\s?(?<level>\d{1,2}),\s?\d{1,2}\r");
        /// <summary>
        /// Captures the registration state, the second number of a +CREG line.
        /// </summary>
        private static readonly Regex regexCREG = new Regex(@"\+CREG:\s?\d{1},\s?(?<state>\d{1})\r");
        /// <summary>
        /// Captures the fields of a +CLCC line; the direction field may be empty, and the number is
        /// taken from between the quotes.
        /// </summary>
        private static readonly Regex regexCLCC = new Regex(@"\+CLCC:\s?(?<id1>\d+),(?<dir>\d{1})?,(?<state>\d{1}),(?<mode>\d{1}),(?<mpty>\d{1}),""(?<number>\S*)"",(?<type>\d+)");
        /// <summary>
        /// Matches one listed message: a +CMGL header line with its index (one or two digits) and
        /// status, followed by the PDU as hex on the next line.
        /// </summary>
        private static readonly Regex regexCMGL = new Regex(@"\+CMGL:\s?(?<index>\d{1,2}),\s?(?<status>\d{1}),[^,]*,\s?\d{1,3}\r\n(?<pdu>[0-9a-fA-F]+)\r\n");
        
        #endregion
        
        /// <summary>
        /// Used for both writing and reading, so text sent and text received are converted the same
        /// way.
        /// </summary>
        public static readonly Encoding DataEncoding = Encoding.GetEncoding(866);

        private readonly ModemDebugLogger modemDebugLogger;
        private readonly IFaultLogger faultLogger;

        private PortAsync portAsync;
        /// <summary>
        /// Created by InitAsync when it opens the port and set back to null by
        /// CloseDataReaderAsync; ReadDataAsync needs it, so InitAsync must run before any command.
        /// </summary>
        private DataReader dataReader;
        /// <summary>
        /// Set by InitDeleteSmsMode during InitAsync; DeleteSmsAsync chooses its commands from it.
        /// </summary>
        private DeleteSmsMode deleteSmsMode;

        public GsmModem(string portName, ModemDebugLogger modemDebugLogger, IFaultLogger faultLogger)
        {
            this.modemDebugLogger = modemDebugLogger;
            this.faultLogger = faultLogger;
            this.portAsync = new PortAsync(portName, modemDebugLogger);
        }
        /// <summary>
        /// Turns a result code into text for the debug log; any code not listed gives an empty
        /// string.
        /// </summary>
        private static string Rc2String(RC rc)
        {
            switch (rc)
            {
                case RC.Ok:
                    return "OK";
                case RC.Arrow:
                    return "ARROW";
                case RC.Connect:
                    return "CONNECT";
                case RC.NoCarrier:
                    return "NO CARRIER";
                case RC.Busy:
                    return "BUSY";
                case RC.NoAnswer:
                    return "NO ANSWER";
                case RC.NoDialtone:
                    return "NO DIALTONE";
                case RC.Error:
                    return "ERROR";
                case RC.ErrorCMS:
                    return "CMS ERROR";
                case RC.ErrorCME:
                    return "CME ERROR";
                case RC.NoRespond:
                    return "No respond";
                case RC.InvRespond:
                    return "Invalid respond";
                case RC.PortError:
                    return "Port error";
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// Probes the delete command variants in turn, each with a single attempt. CMGD counts only
        /// if it returns OK and the reply matches regexCheckCMGD. Any mismatch or missing reply
        /// (InvRespond) moves on to CMGDA. CMGDA also listens for ERROR, and only an ERROR moves on
        /// to QMGDA. Any other result is returned at once, and deleteSmsMode stays unchanged.
        /// </summary>
        private async Task<RC> InitDeleteSmsMode(CancellationToken ct)
        {
            var detectInfo = new DetectInfo { Ok = true };
            var result = await SendCmdAsync("AT+CMGD=?\r", detectInfo, tryCount: 1, isContentValid: str => regexCheckCMGD.IsMatch(str), ct: ct);
            if (result == RC.Ok)
            {
                deleteSmsMode = DeleteSmsMode.CMGD;
                return result;
            }

            if (result != RC.InvRespond)
                return result;

            detectInfo = new DetectInfo { Ok = true, Error = true };
            result = await SendCmdAsync("AT+CMGDA=?\r", detectInfo, tryCount: 1, isContentValid: str => regexCheckCMGDA.IsMatch(str), ct: ct);
            if (result == RC.Ok)
            {
                deleteSmsMode = DeleteSmsMode.CMGDA;
                return result;
            }
            if (result != RC.Error)
                return result;

            detectInfo = new DetectInfo { Ok = true };
            result = await SendCmdAsync("AT+QMGDA=?\r", detectInfo, tryCount: 1, isContentValid: str => regexCheckQMGDA.IsMatch(str), ct: ct);
            if (result == RC.Ok)
            {
                deleteSmsMode = DeleteSmsMode.QMGDA;
                return result;
            }

            return result;
        }
        /// <summary>
        /// Leaves online data mode. The 600 ms delay, plus the 500 ms that WriteDataAsync waits,
        /// gives about 1.1 s of silence before "+++". The escape is sent without a carriage return
        /// and tried only once.
        /// </summary>
        private async Task<RC> GoToCommandModeAsync(CancellationToken ct)
        {
            modemDebugLogger.AddDebugComment("Go to command mode");
            await Task.Delay(600, ct);
            return await SendCmdOkAsync("+++", tryCount: 1, ct: ct);
        }
        private Task<RC> HangupByCommandAsync(CancellationToken ct)
        {
            modemDebugLogger.AddDebugComment("HangupByCommand");
            return SendCmdOkAsync("ATH\r", ct);
        }

        /// <summary>
        /// Closes the reader and the port first, so that a later InitAsync finds the port closed
        /// and opens it again with a new DataReader.
        /// </summary>
        public async Task ResetAsync(CancellationToken ct)
        {
            await ClosePortAndDataReaderAsync();
            await Task.Delay(1000, ct);
            await portAsync.ResetAsync(ct);
        }

        /// <summary>
        /// Brings the modem to a known state. Each step runs only if the one before returned OK,
        /// and the first failure code is returned.
        /// </summary>
        public async Task<RC> InitAsync(CancellationToken ct)
        {
            await Task.Delay(1000, ct);

            // A reader left over from an earlier session is closed before the port is reopened, so
            // two readers never consume the same port.
            if (!portAsync.IsOpen)
            {
                await CloseDataReaderAsync();
                modemDebugLogger.AddDebugText("Opening port...");
                if (!portAsync.Open())
                {
                    modemDebugLogger.AddPortErrorDebugComment("PortAsync.Open");
                    return RC.PortError;
                }
                // Gives the port two seconds to settle before the reader starts and the first AT
                // is sent.
                await Task.Delay(2000, ct);

                dataReader = new DataReader(portAsync, faultLogger);
                dataReader.Start();
            }

            var rc = await SendStartATSeqAsync(ct);
            if (rc != RC.Ok)
                return rc;

            rc = await PurgeDataAsync(ct);
            if (rc != RC.Ok)
                return rc;

            // Turns command echo off, so replies hold only the modem's answer and not the command
            // itself.
            rc = await SendCmdOkAsync("ATE0\r", ct);
            if (rc != RC.Ok)
                return rc;

            rc = await SendCmdOkAsync("AT+IPR=19200\r", ct);
            if (rc != RC.Ok)
                return rc;
            
            // Selects PDU mode, which SendSmsAsync and ReadSmsAsync rely on because they exchange
            // hex PDUs.
            rc = await SendCmdOkAsync("AT+CMGF=0\r", ct);
            if (rc != RC.Ok)
                return rc;

            var detectInfo = new DetectInfo { Ok = true, ErrorCMS = true };
            rc = await SendCmdAsync("AT+CPMS?\r", detectInfo, ct);
            if (rc != RC.Ok)
                return rc;

            return await InitDeleteSmsMode(ct);
        }

        /// <summary>
        /// Sends "AT" up to three times with one attempt each. It retries only when there is no
        /// reply or an unrecognised reply; any other result, such as OK or a port error, ends the
        /// loop. The initial Ok is always overwritten because the loop runs at least once.
        /// </summary>
        private async Task<RC> SendStartATSeqAsync(CancellationToken ct)
        {
            var rc = RC.Ok;
            for (var i = 0; i < tryCountDefault; i++)
            {
                rc = await SendCmdOkAsync("AT\r", tryCount: 1, ct: ct);
                if (rc != RC.NoRespond && rc != RC.InvRespond)
                    break;
            }
            return rc;
        }
        /// <summary>
        /// Reads for three seconds with nothing to detect and no validator, so DetectRC never
        /// matches and everything left in the reader is consumed and discarded. A missing or
        /// unrecognised reply is the expected outcome here and is turned into Ok; only a port error
        /// counts as failure.
        /// </summary>
        private async Task<RC> PurgeDataAsync(CancellationToken ct)
        {
            modemDebugLogger.AddDebugText("Purging data...");
            var result = await ReadDataAsync(readDelayDefault, DetectInfo.GetEmpty(), null, ct);
            if (result.Item1 == RC.PortError)
                return result.Item1;
            return RC.Ok;
        }
        /// <summary>
        /// The content check passes only when a +CREG line is present, so the later Match is known
        /// to succeed. Its state digit is cast directly to NetState.
        /// </summary>
        public async Task<Tuple<RC, NetState?>> GetNetStateAsync(CancellationToken ct)
        {
            var regex = regexCREG;
            var result = await SendCmdOkAsync("AT+CREG?\r", (str) => regex.IsMatch(str), ct);
            if (result.Item1 != RC.Ok)
                return new Tuple<RC, NetState?>(result.Item1, null);

            var m = regex.Match(result.Item2);
            var netState = (NetState)byte.Parse(m.Result("${state}"));
            return new Tuple<RC, NetState?>(result.Item1, netState);
        }
        /// <summary>
        /// Same pattern as GetNetStateAsync: the level captured from +CSQ (at most two digits) is
        /// cast directly to SignalLevel.
        /// </summary>
        public async Task<Tuple<RC, SignalLevel?>> GetSignalLevelAsync(CancellationToken ct)
        {
            var regex = regexCSQ;
            var result = await SendCmdOkAsync("AT+CSQ\r", str => regex.IsMatch(str), ct);
            if (result.Item1 != RC.Ok)
                return new Tuple<RC, SignalLevel?>(result.Item1, null);

            var m = regex.Match(result.Item2);
            var signalLevel = (SignalLevel)byte.Parse(m.Result("${level}"));
            return new Tuple<RC, SignalLevel?>(result.Item1, signalLevel);
        }
        /// <summary>
        /// Without a +CLCC line, for example when no call exists, the result is Ok with a null
        /// CallInfo.
        /// </summary>
        public async Task<Tuple<RC, CallInfo>> GetCallInfoAsync(bool incomingMode, CancellationToken ct)
        {
            var result = await SendCmdOkAsync("AT+CLCC\r", null, ct);
            if (result.Item1 != RC.Ok)
                return new Tuple<RC, CallInfo>(result.Item1, null);

            // While an outgoing call is tracked, a NO CARRIER or BUSY line that arrives in the
            // same reply as OK takes priority over the call list.
            if (!incomingMode)
            {
                if (regexNoCarrier.IsMatch(result.Item2))
                    return new Tuple<RC, CallInfo>(RC.NoCarrier, null);
                if (regexBusy.IsMatch(result.Item2))
                    return new Tuple<RC, CallInfo>(RC.Busy, null);
            }

            CallInfo callInfo = null;
            var m = regexCLCC.Match(result.Item2);
            if (m.Success)
            {
                var state = (CallState)byte.Parse(m.Result("${state}"));
                var callModeByte = byte.Parse(m.Result("${mode}"));
                CallMode callMode;
                switch (callModeByte)
                {
                    // Mode digits 1 and 9 both map to Data; any digit not listed gives Unknown.
                    case 0:
                        callMode = CallMode.Voice;
                        break;
                    case 1:
                        callMode = CallMode.Data;
                        break;
                    case 2:
                        callMode = CallMode.Fax;
                        break;
                    case 9:
                        callMode = CallMode.Data;
                        break;
                    default:
                        callMode = CallMode.Unknown;
                        break;
                }
                var number = m.Result("${number}");
                callInfo = new CallInfo(state, callMode, number);
            }
            return new Tuple<RC, CallInfo>(RC.Ok, callInfo);
        }

        /// <summary>
        /// Sends ATA, waiting up to 40 s for CONNECT, NO CARRIER or a CME error. Only a CME error
        /// is retried, up to three attempts in all: the first waits 1 s before sending and the
        /// later ones wait 2 s. Any other result, including a timeout, is returned at once.
        /// </summary>
        public async Task<RC> AnswerAsync(CancellationToken ct)
        {
            var rc = RC.Error;
            var pause = 1000;
            for (var i = 0; i < tryCountDefault; i++)
            {
                await Task.Delay(pause, ct);

                var detectInfo = new DetectInfo { Connect = true, NoCarrier = true, ErrorCME = true };
                rc = await SendCmdAsync("ATA\r", 40000, detectInfo, tryCount: 1, ct: ct);
                if (rc != RC.ErrorCME)
                    break;

                pause = 2000;
            }
            return rc;
        }
        /// <summary>
        /// In online mode the modem must first be escaped to command mode; if that fails, ATH is
        /// not sent.
        /// </summary>
        public async Task<RC> HangUpAsync(bool onLineMode, CancellationToken ct)
        {
            var rc = RC.Ok;
            modemDebugLogger.AddDebugComment("HangUp");
            if (onLineMode)
            {
                rc = await GoToCommandModeAsync(ct);
                if (rc != RC.Ok)
                    return rc;
            }
            return await HangupByCommandAsync(ct);
        }

        /// <summary>
        /// Clears any existing call first. The trailing ';' makes ATD place a voice call, and OK is
        /// the expected reply.
        /// </summary>
        public async Task<RC> DialVoiceAsync(string phone, CancellationToken ct)
        {
            var rc = await HangUpAsync(false, ct);
            if (rc != RC.Ok)
                return rc;

            var cmd = $"ATD{phone};\r";
            return await SendCmdOkAsync(cmd, ct);
        }
        /// <summary>
        /// Sets the bearer service for the chosen protocol, hangs up any existing call, then dials
        /// without ';' for a data call. It waits up to 50 s, in a single attempt, for CONNECT or
        /// one of the failure codes. An unlisted protocol throws.
        /// </summary>
        public async Task<RC> DialCsdAsync(string phone, CsdProtocol protocol, CancellationToken ct)
        {
            string cmd;
            switch (protocol)
            {
                case CsdProtocol.Unknown:
                    cmd = "AT+CBST=71,0,1\r";
                    break;
                case CsdProtocol.G711:
                    cmd = "AT+CBST=7,0,1\r";
                    break;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(protocol);
            }

            var rc = await SendCmdOkAsync(cmd, ct);
            if (rc != RC.Ok)
                return rc;

            rc = await HangUpAsync(false, ct);
            if (rc != RC.Ok)
                return rc;
            
            cmd = $"ATD{phone}\r";
            var detectInfo = new DetectInfo { Connect = true, NoCarrier = true, Busy = true, NoAnswer = true, NoDialtone = true };
            return await SendCmdAsync(cmd, 50000, detectInfo, tryCount: 1, ct: ct);
        }
        /// <summary>
        /// Exchanges data in online mode, waiting up to 4 s. The validator decides when the reply
        /// is complete; NO CARRIER or ERROR end the exchange early.
        /// </summary>
        public Task<Tuple<RC, string>> SendDataAsync(string data, IPrimaryValidator validator, CancellationToken ct)
        {
            var detectInfo = new DetectInfo { NoCarrier = true, Error = true };
            return SendDataAsync(data, 4000, detectInfo, validator, ct);
        }

        /// <summary>
        /// Example: a PDU of 50 hex characters starting "07" is 25 bytes, and 25 - 1 - 7 gives a
        /// length of 17 for AT+CMGS. The service centre field and its length byte are left out of
        /// the count.
        /// </summary>
        public async Task<RC> SendSmsAsync(string pdu, CancellationToken ct)
        {
            var scaLength = int.Parse(pdu.Substring(0, 2)); //sca part does not count
            var dataLength = pdu.Length / 2 - 1 - scaLength;

            var cmd1 = $"AT+CMGS={dataLength}\r";
            // Ctrl-Z (0x1A) ends the PDU after the modem has prompted with '>'. It is taken from the
            // code page, whose table on Mono maps the byte 0x1A to another character than U+001A.
            var cmd2 = pdu + DataEncoding.GetString(new byte[] { 0x1A });

            var detectInfo = new DetectInfo { Arrow = true, ErrorCMS = true };
            var rc = await SendCmdAsync(cmd1, readDelayDefault, detectInfo, tryCount: 1, ct: ct);
            // The PDU may be written only after the '>' prompt. Any other result, such as a CMS
            // error, is returned as is.
            if (rc != RC.Arrow)
                return rc;

            detectInfo = new DetectInfo { Ok = true, ErrorCMS = true };
            // Sending can take a while on the network, so the final OK is awaited for up to 60 s.
            return await SendCmdAsync(cmd2, 60000, detectInfo, tryCount: 1, ct: ct);
        }
        /// <summary>
        /// Lists messages with the given status, waiting up to 60 s for OK or ERROR, and parses
        /// every +CMGL entry in the reply. The time stored for each entry is the local time of
        /// reading, not a time taken from the modem.
        /// </summary>
        public async Task<Tuple<RC, SmsInfo[]>> ReadSmsAsync(SmsStatus status, CancellationToken ct)
        {
            var cmd = $"AT+CMGL={(int) status}\r";
            var detectInfo = new DetectInfo { Ok = true, Error = true };
            var result = await SendCmdExAsync(cmd, 60000, detectInfo, tryCount: 1, ct: ct);
            if (result.Item1 != RC.Ok)
                return new Tuple<RC, SmsInfo[]>(result.Item1, null);

            var matches = regexCMGL.Matches(result.Item2);

            var list = new List<SmsInfo>();
            for (var i = 0; i < matches.Count; i++)
            {
                var smsStatus = int.Parse(matches[i].Result("${status}"));
                var index = int.Parse(matches[i].Result("${index}"));
                var pdu = matches[i].Result("${pdu}");
                list.Add(new SmsInfo(pdu, index, (SmsStatus)smsStatus, DateTime.Now));
            }
            return new Tuple<RC, SmsInfo[]>(RC.Ok, list.ToArray());
        }

        /// <summary>
        /// Runs the commands for the detected variant in order and stops at the first one that does
        /// not return OK. A mode not listed throws.
        /// </summary>
        public async Task<RC> DeleteSmsAsync(CancellationToken ct)
        {
            var commands = new List<string>();
            switch (deleteSmsMode)
            {
                case DeleteSmsMode.CMGD:
                    commands.Add("AT+CMGD=1,3\r");
                    break;
                case DeleteSmsMode.QMGDA:
                    commands.Add("AT+QMGDA=1\r");
                    commands.Add("AT+QMGDA=3\r");
                    commands.Add("AT+QMGDA=4\r");
                    break;
                case DeleteSmsMode.CMGDA:
                    commands.Add("AT+CMGDA=1\r");
                    commands.Add("AT+CMGDA=3\r");
                    commands.Add("AT+CMGDA=4\r");
                    break;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(deleteSmsMode);
            }
            foreach (var command in commands)
            {
                var rc = await SendCmdOkAsync(command, ct);
                if (rc != RC.Ok)
                    return rc;
            }
            return RC.Ok;
        }

        public async Task ClosePortAndDataReaderAsync()
        {
            await CloseDataReaderAsync();
            portAsync.Close();
        }

        private async Task CloseDataReaderAsync()
        {
            if (dataReader != null)
            {
                await dataReader.CloseAsync();
                dataReader = null;
            }
        }
        /// <summary>
        /// Every write is preceded by writeDelay. The text is converted with DataEncoding, and a
        /// failed port write is reported as PortError.
        /// </summary>
        private async Task<RC> WriteDataAsync(string data, CancellationToken ct)
        {
            await Task.Delay(writeDelay, ct);
            modemDebugLogger.AddDebugComment("WriteDataAsync");
            modemDebugLogger.AddDebugData(data);
            var bytes = DataEncoding.GetBytes(data);
            if (!await portAsync.WriteDataAsync(bytes, ct))
            {
                modemDebugLogger.AddPortErrorDebugComment("PortAsync.WriteDataAsync");
                return RC.PortError;
            }
            return RC.Ok;
        }
        /// <summary>
        /// Collects chunks from the reader until one of these happens: a result code is detected,
        /// the validator accepts the text, a read returns no bytes, or the delay has passed. Each
        /// read gets only the time that remains. For example, with 3000 ms, a chunk arriving after
        /// 1200 ms leaves 1800 ms for the next read. If the loop ends without a decision, the
        /// result is NoRespond when nothing was received and InvRespond otherwise, together with
        /// the collected text.
        /// </summary>
        private async Task<Tuple<RC, string>> ReadDataAsync(int delay, DetectInfo detectInfo, IPrimaryValidator respondValidator, CancellationToken ct)
        {
            var respond = string.Empty;
            var respondBuilder = new StringBuilder(256);
            var readDelay = TimeSpan.FromMilliseconds(delay);
            var startTime = DateTime.Now;
            var elapsedSpan = TimeSpan.Zero;
            var restSpan = readDelay;

            modemDebugLogger.AddDebugComment($"{nameof(ReadDataAsync)} cycle {delay} ms");
            do
            {
                var readDataResult = await dataReader.ReadDataAsync(restSpan, ct);
                if (!readDataResult.Success)
                {
                    modemDebugLogger.AddPortErrorDebugComment("DataReader.ReadDataAsync");
                    return new Tuple<RC, string>(RC.PortError, respond);
                }
                if (readDataResult.Data.Length == 0)
                {
                    break;
                }

                var str = DataEncoding.GetString(readDataResult.Data, 0, readDataResult.Data.Length);
                modemDebugLogger.AddDebugData(str);
                respondBuilder.Append(str);
                respond = respondBuilder.ToString();

                // проверяем, не был ли получен один из ожидаемых ответов, ERROR, CMS ERROR, CME ERROR
                var detectedRC = DetectRC(detectInfo, respond);
                if (detectedRC != null)
                {
                    modemDebugLogger.AddDebugComment("Respond detected: " + Rc2String(detectedRC.Value));
                    return new Tuple<RC, string>(detectedRC.Value, respond);
                }

                if (respondValidator != null)
                {
                    string validData;
                    // The validator may shorten the reply; its validData replaces the collected
                    // text in the result.
                    if (respondValidator.ValidateData(respond, out validData))
                    {
                        respond = validData;
                        return new Tuple<RC, string>(RC.Ok, respond);
                    }
                }

                elapsedSpan = DateTime.Now - startTime;
                restSpan = readDelay - elapsedSpan;
            }
            while (elapsedSpan < readDelay);

            var rc = respondBuilder.Length == 0 ? RC.NoRespond : RC.InvRespond;
            return new Tuple<RC, string>(rc, respond);
        }
        /// <summary>
        /// The success codes are tested in the order shown, and only the first enabled one that
        /// matches is kept. The error checks run afterwards and override it. For example, with Ok
        /// and Error enabled, text holding both "OK\r" and "ERROR\r" gives Error. Null means
        /// nothing enabled has matched yet.
        /// </summary>
        private RC? DetectRC(DetectInfo detectInfo, string respond)
        {
            RC? rc = null;
            if (detectInfo.Ok && regexOk.IsMatch(respond))
            {
                rc = RC.Ok;
            }
            else if (detectInfo.Arrow && regexArrow.IsMatch(respond))
            {
                rc = RC.Arrow;
            }
            else if (detectInfo.Connect && regexConnect.IsMatch(respond))
            {
                rc = RC.Connect;
            }
            else if (detectInfo.NoCarrier && regexNoCarrier.IsMatch(respond))
            {
                rc = RC.NoCarrier;
            }
            else if (detectInfo.Busy && regexBusy.IsMatch(respond))
            {
                rc = RC.Busy;
            }
            else if (detectInfo.NoAnswer && regexNoAnswer.IsMatch(respond))
            {
                rc = RC.NoAnswer;
            }
            else if (detectInfo.NoDialtone && regexNoDialTone.IsMatch(respond))
            {
                rc = RC.NoDialtone;
            }

            if (detectInfo.Error && regexError.IsMatch(respond))
            {
                rc = RC.Error;
            }
            else if (detectInfo.ErrorCMS && regexErrorCMS.IsMatch(respond))
            {
                rc = RC.ErrorCMS;
            }
            else if (detectInfo.ErrorCME && regexErrorCME.IsMatch(respond))
            {
                rc = RC.ErrorCME;
            }

            return rc;
        }

        /// <summary>
        /// A failed write returns its code with an empty reply and skips reading.
        /// </summary>
        private async Task<Tuple<RC, string>> SendDataAsync(string data, int readDelay, DetectInfo detectInfo, IPrimaryValidator respondValidator, CancellationToken ct)
        {
            var rc = await WriteDataAsync(data, ct);
            if (rc != RC.Ok)
                return GetRC(rc);

            return await ReadDataAsync(readDelay, detectInfo, respondValidator, ct);
        }

        /// <summary>
        /// Shorthand overloads of SendCmdCoreAsync. Those named Ok wait only for OK; the others
        /// take their own detect flags, delay or attempt count. Most return just the code and drop
        /// the reply text.
        /// </summary>
        private async Task<RC> SendCmdOkAsync(string cmd, CancellationToken ct)
        {
            var result = await SendCmdCoreAsync(cmd, readDelayDefault, DetectInfo.GetOk(), tryCountDefault, null, ct);
            return result.Item1;
        }
        private async Task<RC> SendCmdOkAsync(string cmd, int tryCount, CancellationToken ct)
        {
            var result = await SendCmdCoreAsync(cmd, readDelayDefault, DetectInfo.GetOk(), tryCount, null, ct);
            return result.Item1;
        }
        private Task<Tuple<RC, string>> SendCmdOkAsync(string cmd, Func<string, bool> isContentValid, CancellationToken ct)
        {
            return SendCmdCoreAsync(cmd, readDelayDefault, DetectInfo.GetOk(), tryCountDefault, isContentValid, ct);
        }
        private async Task<RC> SendCmdAsync(string cmd, DetectInfo detectInfo, CancellationToken ct)
        {
            var result = await SendCmdCoreAsync(cmd, readDelayDefault, detectInfo, tryCountDefault, null, ct);
            return result.Item1;
        }
        private async Task<RC> SendCmdAsync(string cmd, int readDelay, DetectInfo detectInfo, int tryCount, CancellationToken ct)
        {
            var result = await SendCmdCoreAsync(cmd, readDelay, detectInfo, tryCount, null, ct);
            return result.Item1;
        }
        private async Task<RC> SendCmdAsync(string cmd, DetectInfo detectInfo, int tryCount, Func<string, bool> isContentValid, CancellationToken ct)
        {
            var result = await SendCmdCoreAsync(cmd, readDelayDefault, detectInfo, tryCount, isContentValid, ct);
            return result.Item1;
        }
        private Task<Tuple<RC, string>> SendCmdExAsync(string cmd, int readDelay, DetectInfo detectInfo, int tryCount, CancellationToken ct)
        {
            return SendCmdCoreAsync(cmd, readDelay, detectInfo, tryCount, null, ct);
        }
        /// <summary>
        /// Sends the command up to tryCount times, waiting one second before each retry. An
        /// unrecognised reply, or an OK whose text fails isContentValid, counts as InvRespond and
        /// is retried. The content check runs only after OK is detected, so no validator is passed
        /// to ReadDataAsync. Any other code is returned at once. When all attempts are used up, the
        /// last code is returned with an empty reply.
        /// </summary>
        private async Task<Tuple<RC, string>> SendCmdCoreAsync(string cmd, int readDelay, DetectInfo detectInfo,
            int tryCount, Func<string, bool> isContentValid, CancellationToken ct)
        {
            var rc = RC.Ok;
            for (var i = 0; i < tryCount; i++)
            {
                if (i > 0)
                {
                    await Task.Delay(1000, ct);
                }

                var result = await SendDataAsync(cmd, readDelay, detectInfo, null, ct);
                rc = result.Item1;

                switch (rc)
                {
                    case RC.Ok:
                        if (isContentValid != null && !isContentValid(result.Item2))
                        {
                            rc = RC.InvRespond;
                            continue;
                        }
                        return result;
                    case RC.InvRespond:
                        continue;
                    default:
                        return GetRC(rc);
                }
            }
            return GetRC(rc);
        }

        /// <summary>
        /// Pairs a code with an empty reply; used on failure paths, where the partial text is not
        /// passed on.
        /// </summary>
        private Tuple<RC, string> GetRC(RC rc)
        {
            return GetRC(rc, string.Empty);
        }

        private Tuple<RC, string> GetRC(RC rc, string respond)
        {
            return new Tuple<RC, string>(rc, respond);
        }
    }
}
