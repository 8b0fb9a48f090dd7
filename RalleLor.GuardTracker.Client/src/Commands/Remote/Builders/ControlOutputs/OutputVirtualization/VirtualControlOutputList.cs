using System.Collections.Generic;
using System.ComponentModel;

using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs.OutputVirtualization
{
    #region VirtualControlOutputList

    /// <summary>
    /// Adds the Command column to the base output rows, backed by the dictionary the form owns.
    /// </summary>
    internal class VirtualControlOutputList : VirtualOutputList
    {
        #region Fields

        private readonly Dictionary<int, bool?> commandValueStorage;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualControlOutputList" /> class.
        /// </summary>
        public VirtualControlOutputList () { }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualControlOutputList" /> class.
        /// </summary>
        /// <param name="outputs">The outputs.</param>
        /// <param name="commandValueStorage">The command value storage.</param>
        public VirtualControlOutputList (IList<IOutput> outputs, Dictionary<int, bool?> commandValueStorage)
            : base (outputs)
        {
            this.commandValueStorage = commandValueStorage;
        }

        #region Methods

        /// <summary>
        /// Adds the property descriptors to the given list.
        /// </summary>
        /// <param name="list">The list to add to.</param>
        public override void GetItemPropertiesCore (List<PropertyDescriptor> list)
        {
            base.GetItemPropertiesCore (list);
            // Added after the base descriptors, so Command comes last among the row properties.
            list.Add (new CommandPropertyDescriptor (commandValueStorage));
        }

        #endregion
    }

    #endregion
}
