/*
 * Produces elements by generic type or by runtime Type, and reads an element's ObjectId or a
 * unit's integer number.
 */
using System;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
	public interface IElementFactory
	{
		T GetElement<T>() where T : IElement;
		IElement GetElement(Type type);
		ObjectId GetId<T>(T src) where T : IElement;

		int GetUnitNumber(IUnit src);
	}
}
