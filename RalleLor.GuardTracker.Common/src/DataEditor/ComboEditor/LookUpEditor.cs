/*
 * Offers each element of type T from the edited element's session transaction as a drop-down
 * choice labeled by ToString, after a leading blank entry.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class LookUpEditor<T> :
        ComboEditorBase<T>
        where T : IElement
    {
        protected override ComboItem<T>[] CreateComboItems(ITypeDescriptorContext context)
        {
            IElement element = (IElement) context.Instance;
            IElementList<T> elementList = element.Session.GetElementListInTransaction<T>();
            List<ComboItem<T>> items = new List<ComboItem<T>>();
            // The blank first entry carries default(T), which is null when T is a reference type,
            // so picking it sets the property to that default.
            items.Add(new ComboItem<T>(default(T), string.Empty));
            items.AddRange(from child in elementList
                           select new ComboItem<T>(child, child.ToString()));
            return items.ToArray();
        }
    }
}
