/*
 * Persistent XPO class for a named group of units with free-text comments, together with its
 * validation and editor support. The units are held in an XPO association collection. EditorUnits
 * wraps that collection once in an interface-typed list for the property editor, and Units returns
 * an array copy of the list. Validation marks an empty name as critical, both for the Name
 * property and for the whole object. Assign copies the name and comments from another group and
 * appends that group's units.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  internal class XPGroup : XPValidatedElement, IGroup
  {
    private string name;
    private string comments;
    /// <summary>
    /// Created on the first read of EditorUnits and reused afterwards, so all callers share one
    /// wrapper over InnerUnits.
    /// </summary>
    private XPElementList<XPUnit, IUnit> editorUnitsWrapper;

    public XPGroup(Session session)
      : base(session)
    {
    }

    #region XPO properties
    /// <summary>
    /// Loaded by XPO under this member name and hidden from property grids; the editor works
    /// through EditorUnits instead.
    /// </summary>
    [Association]
    [Browsable(false)]
    public XPCollection<XPUnit> InnerUnits
    {
      get { return GetCollection<XPUnit>("InnerUnits"); }
    }
    #endregion

    #region IGroup Members
    public override string ToString()
    {
      return this.GetCaption();
    }

    /// <summary>
    /// A source that is not an XPGroup is ignored silently.
    /// </summary>
    public override void Assign(XPElement obj)
    {
      //Attempt to cast obj to XPGroup
      XPGroup group = obj as XPGroup;
      //If cast failed, do nothing
      if(group == null)
        return;

      //Assign members-values to this
      Name = group.Name;
      // Units are appended, not replaced: assigning a group holding u1 and u2 into one already
      // holding u3 gives u3, u1 and u2.
      InnerUnits.AddRange(group.InnerUnits);
      Comments = group.Comments;
    }

    public override void Visit(IXPElementVisitor visitor)
    {
      visitor.Visit(this);
    }

    public override void Visit(IElementVisitor visitor)
    {
      visitor.Visit((IGroup)this);
    }
    #endregion

    #region Validation
    private bool ValidateName(ErrorInfo info)
    {
      // Both null and "" fail this check, while a name made only of spaces passes.
      if(string.IsNullOrEmpty(Name))
      {
        info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidGroupName);
        info.ErrorType = ErrorType.Critical;
        return false;
      }
      return true;
    }

    /// <summary>
    /// Only "Name" has a rule. For any other property, info is left untouched.
    /// </summary>
    protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
    {
      switch(propertyName)
      {
        case "Name":
          ValidateName(info);
          break;
        default:
          break;
      }
    }

    protected override void GetErrorCore(ErrorInfo info)
    {
      // The object-level check is the Name check alone, so a group with an empty name is reported
      // invalid as a whole.
      ValidateName(info);
    }
    #endregion

    #region IGroup Members
    /// <summary>
    /// The Size attribute limits the stored column to 255 characters, and SortOrder places the name
    /// first in the editor.
    /// </summary>
    [LocalizedDisplayName("Group.Name")]
    [DevExpress.Xpo.Size(255)]
    [SortOrder(0)]
    public string Name
    {
      get { return name; }
      set { SetPropertyValue<string>("Name", ref name, value); }
    }

    [LocalizedDisplayName("Group.Comments")]
    [SortOrder(2)]
    [DevExpress.Xpo.Size(SizeAttribute.Unlimited)]
    public string Comments
    {
      get { return comments; }
      set { SetPropertyValue<string>("Comments", ref comments, value); }
    }

    [TypeConverter(typeof(CollectionConverter))]
    [LocalizedDisplayName("Group.Units")]
    [Editor(typeof(UnitsEditor), typeof(UITypeEditor))]
    [SortOrder(1)]
    public IElementList<IUnit> EditorUnits
    {
      get
      {
        // Built lazily because InnerUnits needs the object's session, which only exists once the
        // object is constructed.
        if(editorUnitsWrapper == null)
          editorUnitsWrapper = new XPElementList<XPUnit, IUnit>(InnerUnits);
        return editorUnitsWrapper;
      }
    }

    /// <summary>
    /// Duplicitar to EditorUnits property neceessary for correct MassEditor operation and LayoutItemsExtractor
    /// </summary>
    [Browsable(false)]
    public IUnit[] Units
    {
      // Each read makes a new array of the current units. Assigning always throws, so units must
      // be changed through EditorUnits or InnerUnits.
      get { return EditorUnits.ToArray(); }
      set { throw new NotSupportedException(); }
    }

    ObjectId[] IGroup.UnitIds
    {
      // Both accessors always throw, so this class gives no id-based access to its units.
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }
    #endregion

    #region IElement Members
    void IElement.Reload()
    {
      base.Reload();
    }

    void IElement.Delete()
    {
      base.Delete();
    }
    #endregion
  }
}
