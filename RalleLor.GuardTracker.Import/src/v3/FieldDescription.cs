/*
 * Holds one column definition for DataAccessLayer.CreateTable, set only in the constructor: the
 * name gets bracketed there, the type text is inserted unchanged, and Primary adds the column to
 * the PRIMARY KEY clause.
 */
namespace RalleLor.GuardTracker.Import.v3
{
    internal class FieldDescription
    {
        private string name;
        private string type;
        private bool primary;

        public FieldDescription(string name, string type, bool primary)
        {
            this.name = name;
            this.type = type;
            this.primary = primary;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public string Type
        {
            get
            {
                return this.type;
            }
        }

        public bool Primary
        {
            get
            {
                return this.primary;
            }
        }
    }
}
