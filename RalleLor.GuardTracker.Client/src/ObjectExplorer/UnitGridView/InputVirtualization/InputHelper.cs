/*
 * Builds display text for an input's state and analog value; the State column, the state indicator
 * tooltip and the Value column all call it, so they show matching strings.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Utils;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization
{
  internal static class InputHelper
  {
    public static string GetStateValue(IInput input)
    {
      // Unknown state (Active is null) gives the localized NA text; otherwise the input's own
      // active or passive description is shown.
      if (!input.State.Active.HasValue)
        return GTLocalizer.GetString(GTStringId.NA);

      return input.State.Active.Value ? input.ActiveStateDescription : input.PassiveStateDescription;
    }

    public static SuperToolTip GetStateIndicatorToolTip(IInput input)
    {
      string text = GetStateValue(input);
      return ToolTipHelper.GetSimpleSuperTip(text);
    }

    public static string GetValue(IInput input)
    {
      // Digital inputs get NotAvailable, which differs from NA, the text for an analog input whose
      // voltage is not yet known.
      if (!input.Analog)
        return GTLocalizer.GetString(GTStringId.NotAvailable);

      if (!input.State.Voltage.HasValue)
        return GTLocalizer.GetString(GTStringId.NA);

      return input.GetValueText(input.State.Voltage.Value);
    }
  }
}
