/*
 * Postal address fields plus nullable Latitude and Longitude, so an address may have no
 * coordinates. IBuilding and IPerson each hold one.
 */
using System;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IAddress : IElement, Utils.ICopyable
    {
        string Country { get; set; }
        string City { get; set; }
        string Street { get; set; }
        string BuildingNo { get; set; }
        string FlatNo { get; set; }

        Double? Latitude { get; set; }
        Double? Longitude { get; set; }
    }
}
