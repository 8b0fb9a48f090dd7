/*
 * Event arguments that carry the ObjectId of a unit. The id is fixed at construction and exposed
 * read-only.
 */
using System;

namespace RalleLor.GuardTracker.Common.Client.ObjectModel
{
    public class UnitEventArgs : EventArgs
    {
        private readonly ObjectId _unitId;

        public UnitEventArgs(ObjectId unitId)
        {
            _unitId = unitId;
        }

        public ObjectId UnitId
        {
            get { return _unitId; }
        }
    }
}
