/*
 * Binds the generic descriptor base to output rows held in a VirtualOutputList, so each output
 * column supplies only its name and value getter.
 */
using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;


namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization
{
	internal abstract class OutputPropertyDescriptorBase<TProperty> : PropertyDescriptorBase<TProperty, VirtualOutputList, IOutput>
	{
		protected OutputPropertyDescriptorBase(String propertyName):base(propertyName)
		{}
	}
}
