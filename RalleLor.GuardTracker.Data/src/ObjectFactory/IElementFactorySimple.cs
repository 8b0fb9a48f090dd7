/*
 * Untyped element factory that only creates elements, returning IElement.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectFactory;

internal interface IElementFactorySimple
{
    IElement CreateElement();
}
