/*
 * Holds the live reading of one input: a nullable active flag and a nullable voltage, both
 * starting empty. Its Input setter mirrors XPInput.State so that the one-to-one link stays
 * consistent from either side. The same ordering guards it against recursion, and it skips syncing
 * while loading. Copying through Assign and the InputNumber member throw NotSupportedException.
 */
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  /// <summary>
  /// Turning off optimistic locking means saving a state does not check whether another session
  /// changed it meanwhile.
  /// </summary>
  [OptimisticLocking(false)]
  internal class XPInputState : XPElement, IInputState
  {
    #region Fields
    private double? voltage;
    private bool? active;
    private XPInput input;
    #endregion

    public XPInputState(Session session) : base(session)
    {
    }

    #region Properties
    public XPInput Input
    {
      get { return input; }
      set
      {
        if (input == value)
          return;
        XPInput xpInput = input;
        // As in XPInput.State, the field is set first, so the old input no longer points here and
        // is not cleared, and the new input's callback ends at its equality check.
        input = value;
        if (IsLoading)
          return;
        if (xpInput != null && xpInput.State == this)
          xpInput.State = null;
        if (input != null)
          input.State = this;
        OnChanged(nameof (Input));
      }
    }

    #endregion

    public override void AfterConstruction()
    {
      base.AfterConstruction();
      this.Voltage = new double?();
      this.Active = new bool?();
    }

    #region XPElement overrides
    /// <summary>
    /// Copying one state onto another through Assign is refused with NotSupportedException.
    /// </summary>
    public override void Assign(XPElement obj)
    {
      throw new System.NotSupportedException();
    }
    #endregion
    public override void Visit(IXPElementVisitor visitor)
    {

      visitor.Visit(this);
    }

    public override void Visit(IElementVisitor visitor)
    {
      visitor.Visit((IInputState)this);
    }

    #region IInputState Members

    public bool? Active
    {
      get { return active; }
      set { SetPropertyValue("Active", ref active, value); }
    }

    public double? Voltage
    {
      get { return voltage; }
      set { SetPropertyValue("Voltage", ref voltage, value); }
    }

    #endregion

    #region IInputState Members

    IInput IInputState.Input
    {
      get { return this.Input; }
      set { this.Input = (XPInput) value; }
    }

    int IInputState.InputNumber
    {
      get { throw new System.NotSupportedException(); }
      set { throw new System.NotSupportedException(); }
    }

    #region IElement Members

    void IElement.Reload()
    {
      this.Reload();
    }

    void IElement.Delete()
    {
      this.Delete();
    }
    #endregion

    #endregion
  }
}
