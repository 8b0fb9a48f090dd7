/*
 * A contact person with names, phones and an address. Owner is any IElement, not a fixed type.
 */
namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IPerson : IElement, Utils.ICopyable
    {
        string Surname { get; set; }
        string FirstName { get; set; }
        string MiddleName { get; set; }
        string Mobile { get; set; }
        string Phone { get; set; }

        IAddress Address { get; set; }
        IElement Owner { get; set; }
    }
}
