using System.Collections.Generic;
using System.ComponentModel;

using RalleLor.GuardTracker.Client.Utils.ObjectVirtualization;
using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Client.Settings.Autopoll.RemoteCommandVirtualization
{
    /// <summary>
    /// Virtualisation k tabulce, která obsahuje seznam vzdálených příkazů, které se mají provést.
    /// </summary>
    internal class VirtualRemoteCommandList : VirtualListBase<RemoteCommand>
    {
        /// <summary>
        /// Konstruktor. Nastaví předaný seznam příkazů jako seznam pro virtualizaci.
        /// </summary>
        /// <param name="commands">Seznam příkazů, který tato třída bude virtualizovat.</param>
        public VirtualRemoteCommandList(IList<RemoteCommand> commands)
            : base(commands)
        {
        }

        /// <summary>
        /// Konstruktor. Nastaví prázdný seznam jako seznam pro virtualizaci.
        /// </summary>
        public VirtualRemoteCommandList()
            : base(new RemoteCommand[0])
        { 
        }

        /// <summary>
        /// Adds virtual properties implementations into <paramref name="list"/>.
        /// Method that is called in the base constructor. If we place field
        /// initializations into the constructor, they will be executed later.
        /// Thats too late.
        /// </summary>
        /// <param name="list"></param>
        public override void GetItemPropertiesCore(List<PropertyDescriptor> list)
        {
            // Every list gets the same two descriptors, the empty list included, and each list
            // gets its own new instances. Transport is added before Description.
            list.Add(new TransportPropertyDescriptor());
            list.Add(new DescriptionPropertyDescriptor());
        }
    }
}
