/*
 * Holds an immutable pair of column names, an old one and a new one, set once by the constructor
 * and exposed through read-only properties.
 */
namespace RalleLor.GuardTracker.Data.DBConversion
{
    class DbColumnData
    {
        private readonly string oldName;
        private readonly string newName;

        public DbColumnData(string oldName, string newName)
        {
            this.oldName = oldName;
            this.newName = newName;
        }

        public string OldName
        {
            get { return oldName; }
        }


        public string NewName
        {
            get { return newName; }
        }
    }
}
