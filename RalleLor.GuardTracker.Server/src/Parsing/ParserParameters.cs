/*
 * Read-only bundle of the unit, key source, connection direction and encryption flag that is
 * handed to a parser's Parse call. Values are set once in the constructor and only read afterward.
 */
namespace RalleLor.GuardTracker.Server.Parsing
{
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
    using RalleLor.GuardTracker.Server.Licensing;

    internal class ParserParameters : IParserParameters
    {
        private readonly IUnit unit;

        private readonly IKeySource keySource;

        private readonly Direction? connectionDirection;

        private readonly bool? encrypted;

        /// <summary>
        /// No argument is checked, so a null unit or key source and an unknown direction or
        /// encryption flag are stored as given.
        /// </summary>
        public ParserParameters(IUnit unit, IKeySource keySource, Direction? connectionDirection, bool? encrypted)
        {
            this.unit = unit;
            this.keySource = keySource;
            this.connectionDirection = connectionDirection;
            this.encrypted = encrypted;
        }

        public IUnit Unit => unit;

        public IKeySource KeySource => keySource;

        public Direction? ConnectionDirection => connectionDirection;

        public bool? Encrypted => encrypted;
    }
}
