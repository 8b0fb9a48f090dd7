/*
 * Supplies the "Comments" column for responsible rows, returning the responsible's comments
 * unchanged, with no substitute text when empty.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.ResponsibleVirtualization
{
  internal class CommentsPropertyDescriptor : ResponsiblePropertyDescriptorBase<string>
  {
    public CommentsPropertyDescriptor() : base("Comments")
    {
    }

    protected override string GetValueCore(IResponsible item)
    {
      return item.Comments;
    }
  }
}
