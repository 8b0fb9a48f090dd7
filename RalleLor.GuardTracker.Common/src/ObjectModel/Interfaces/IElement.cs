/*
 * Base of all stored elements: an id, the owning session, visitor dispatch, reload, delete, and
 * Assign from another element.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IElement : ICopyable
    {
        ObjectId Id { get; set; }
        IElementSession Session { get; }

        void Visit(IElementVisitor visitor);
        void Reload();
        void Delete();

        void Assign(IElement element);
    }
}
