/*
 * Lets a property reference any element of type T from the edited element's session, read via
 * GetElementListInTransaction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;

public class LookUpEditor<T> : ComboEditorBase<T> where T : IElement
{
  protected override ComboItem<T>[] CreateComboItems(ITypeDescriptorContext context)
  {
    var element = (IElement)context.Instance;
    var list = element.Session.GetElementListInTransaction<T>();

    // The leading default(T) item with an empty caption lets the user clear the reference.
    var items = new List<ComboItem<T>> { new ComboItem<T>(default(T), string.Empty) };
    items.AddRange(list.Select(child => new ComboItem<T>(child, child.ToString())));
    return items.ToArray();
  }
}
