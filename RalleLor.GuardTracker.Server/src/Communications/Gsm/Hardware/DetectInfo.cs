/*
 * Holds flags recognised in one modem response, each set independently, so a single reply can
 * carry several at once. GetOk returns an instance with only Ok set; GetEmpty and the constructor
 * return one with every flag false.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware
{
    /// <summary>
    /// Признаки, распознанные в ответе модема.
    /// </summary>
    class DetectInfo
    {
        public static DetectInfo GetOk()
        {
            return new DetectInfo { Ok = true };
        }

        public static DetectInfo GetEmpty()
        {
            return new DetectInfo();
        }

        public DetectInfo()
        {
        }

        public bool Ok { get; set; }
        public bool Arrow { get; set; }
        public bool Connect { get; set; }
        public bool NoCarrier { get; set; }
        public bool Busy { get; set; }
        public bool NoAnswer { get; set; }
        public bool NoDialtone { get; set; }
        public bool Error { get; set; }
        public bool ErrorCMS { get; set; }
        public bool ErrorCME { get; set; }
    }
}
