using RalleLor.GuardTracker.Common;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo
{
    /// <summary>
    /// Result that is always invalid and also carries an IMEI, set in the constructor together with
    /// the transport and raw data and passed to visitors through a dedicated overload.
    /// </summary>
    class InvalidLicenseIncomingInfo : IncomingInfoBase
    {
        private readonly string imei;

        /// <summary>
        /// The argument order puts imei before rawData, unlike the base constructor, so swapping
        /// them compiles silently.
        /// </summary>
        public InvalidLicenseIncomingInfo(Transport transport, string imei, string rawData)
            : base(transport, rawData)
        {
            this.imei = imei;
        }

        public string Imei
        {
            get { return imei; }
        }

        public override bool IsValid
        {
            get { return false; }
        }

        public override void Visit(IIncomingInfoVisitor visitor)
        {
            visitor.Visit(this);
        }
    }
}
