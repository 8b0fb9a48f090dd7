using System.Collections.Generic;

using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.Commands.Remote.Builders.ControlOutputs.OutputVirtualization
{
    #region CommandPropertyDescriptor

    /// <summary>
    /// Exposes the editable Command column of a row and stores its value in the dictionary it
    /// shares with the form.
    /// </summary>
    internal class CommandPropertyDescriptor : OutputPropertyDescriptorBase<bool?>
    {
        #region Fields

        private readonly Dictionary<int, bool?> commandValueStorage;

        #endregion Fields

        /// <summary>
        /// Initializes a new instance of the <see cref="CommandPropertyDescriptor" /> class.
        /// </summary>
        /// <param name="commandValueStorage">The command value storage.</param>
        public CommandPropertyDescriptor (Dictionary<int, bool?> commandValueStorage)
            : base ("Command")
        {
            this.commandValueStorage = commandValueStorage;
        }

        #region Properties

        /// <summary>
        /// Gets a value indicating whether this <see cref="CommandPropertyDescriptor" /> is read-only.
        /// </summary>
        public override bool IsReadOnly => false;

        #endregion

        #region Methods

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        protected override bool? GetValueCore (IOutput item)
        {
            bool? commandValue;

            // An output with no entry reads as null, meaning no command.
            return commandValueStorage.TryGetValue (item.Number, out commandValue) ? commandValue : default (bool?);
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="value">The value.</param>
        protected override void SetValueCore (IOutput item, bool? value)
        {
            // Setting null keeps the key with a null value; readers treat that the same as a
            // missing key.
            commandValueStorage[item.Number] = value;
        }

        #endregion
    }

    #endregion
}
