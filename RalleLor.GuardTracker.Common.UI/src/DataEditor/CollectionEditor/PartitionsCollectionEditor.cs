using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
    /// <summary>
    /// Edits a device's partitions in order of their numbers; none are added or removed.
    /// </summary>
    public class PartitionsCollectionEditor : CollectionEditorBase<IPartition>
    {
        public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_Partitions);

        protected override string[] SortPropertyNames => new[] { "Number" };
    }
}
