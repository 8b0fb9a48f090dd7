using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
    /// <summary>
    /// Edits a device's inputs in order of their numbers; none are added or removed.
    /// </summary>
    public class InputsCollectionEditor : CollectionEditorBase<IInput>
    {
        public override string FormCaption => GTLocalizer.GetString(GTStringId.Caption_Inputs);

        protected override string[] SortPropertyNames => new[] { "Number" };
    }
}
