/*
 * Result codes for HTTP request handling; these are separate from the RC enum in the GSM hardware
 * namespace.
 */
namespace RalleLor.GuardTracker.Server.Communications.Http
{
    // Enum с кодами результата обработки Http-запроса.
    internal enum RC
    {
        OK,
        NO_QUERY,
        JSON_FORMAT_ERROR,
        UNKNOWN_COMMAND,
        COMMAND_FORMAT_ERROR,
        NO_UNIT,
        UNSUPPORTED_HTTP_METHOD,
        SYSTEM_ERROR,
        LICENSE_RESTRICTIONS,
    }
}
