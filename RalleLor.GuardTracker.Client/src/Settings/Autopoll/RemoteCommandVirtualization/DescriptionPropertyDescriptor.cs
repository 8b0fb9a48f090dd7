using RalleLor.GuardTracker.Common.Commands.Remote;

namespace RalleLor.GuardTracker.Client.Settings.Autopoll.RemoteCommandVirtualization
{
    /// <summary>
    /// Grid column "Description": the one-line text of the pattern command.
    /// </summary>
    internal class DescriptionPropertyDescriptor : RemoteCommandPropertyDescriptorBase<string>
    {
        public DescriptionPropertyDescriptor() : base("Description") { }

        protected override string GetValueCore(RemoteCommand item)
        {
            return RemoteCommandDescriptionProvider.GetDescription(item);
        }
    }
}
