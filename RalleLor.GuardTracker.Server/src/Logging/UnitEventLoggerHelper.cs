/*
 * Builds the localized texts for arm, disarm, protect, input-active and case-open events, and
 * finds the IResponsible that matches an arm or disarm report. GetArmText and GetDisarmText share
 * one pattern. They resolve an optional partition, fail if it is unknown, choose a text by source,
 * and then prefix the partition name. The Try-style methods return false, with empty text, when a
 * device lookup or feature check fails. The caller then records nothing.
 */
#region Using Directives

using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

#endregion

namespace RalleLor.GuardTracker.Server.Logging
{
    internal static class UnitEventLoggerHelper
    {
        /// <summary>
        /// Protect events have no partition handling and reuse the arm texts as they are.
        /// </summary>
        public static string GetProtectText(ProtectEvent evnt)
        {
            return GetArmTextCore(evnt);
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "High cyclomatic complexity is not a problem because method body consists of simple conditional statements.")]
        public static bool GetArmText(IUnit unit, ArmModeEvent evnt, out string text, out IPartition partition)
        {
            // The out parameters are set before any early return, so a failing call leaves empty
            // text and a null partition.
            text = String.Empty;

            partition = null;

            // Without a partition number the event applies to no particular partition, and the
            // text is left unprefixed.
            if (evnt.PartitionNumber.HasValue)
            {
                partition = unit.Device.GetPartitionByNumber(evnt.PartitionNumber.Value);

                if (partition == null)
                {
                    return false;
                }
            }

            // The core runs only after the partition check, so a failed lookup never builds text.
            text = GetArmTextCore(evnt);

            if (partition != null)
            {
                // The first letter of the source text is lowered with LowFirstLetter and the
                // partition name is placed in front, so the result reads as one phrase. The string
                // " " is passed as the first argument to ConcatStrings.
                text = StringUtils.ConcatStrings(
                    " ", partition.Name, StringUtils.LowFirstLetter(text));
            }

            return true;
        }

        #region Cores

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "High cyclomatic complexity is not a problem because method body consists of simple conditional statements.")]
        private static string GetArmTextCore(ArmModeEvent evnt)
        {
            string res;

            // An event with no source gets the generic arm text.
            if (!evnt.Source.HasValue)
            {
                return GTLocalizer.GetString(GTStringId.MainPageEventArm);
            }

            switch (evnt.Source.Value)
            {
                // Outside and Touch produce the same door text; FindResponsible is what tells them
                // apart.
                case ArmDisarmSource.Outside:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmDoor);
                    break;
                case ArmDisarmSource.Touch:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmDoor);
                    break;
                case ArmDisarmSource.Phone:
                    // The Phone, Remote and Software cases put the phone value into the Num
                    // variant's placeholder when it is non-empty. A null or empty value gives the
                    // plain variant.
                    res = String.IsNullOrEmpty(evnt.Phone)
                        ? GTLocalizer.GetString(GTStringId.MainPageEventArmPhone)
                        : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventArmPhoneNum), evnt.Phone);
                    break;
                case ArmDisarmSource.Remote:
                    res = String.IsNullOrEmpty(evnt.Phone)
                        ? GTLocalizer.GetString(GTStringId.MainPageEventArmRemote)
                        : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventArmRemoteNum), evnt.Phone);
                    break;
                case ArmDisarmSource.Responsible:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmResp);
                    break;
                case ArmDisarmSource.Time:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmTimer);
                    break;
                case ArmDisarmSource.Menu:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmMenu);
                    break;
                case ArmDisarmSource.Inactive:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmInactive);
                    break;
                case ArmDisarmSource.Software:
                    res = String.IsNullOrEmpty(evnt.Phone)
                        ? GTLocalizer.GetString(GTStringId.MainPageEventArmSoft)
                        : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventArmSoftNum), evnt.Phone);
                    break;
                case ArmDisarmSource.AutoArmForce:
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArmAutoForce);
                    break;
                // Any value not listed above, e.g. a source added to the enum later, falls to the
                // generic text rather than failing.
                default:
                    // A source with no text of its own gives the generic arm text.
                    res = GTLocalizer.GetString(GTStringId.MainPageEventArm);
                    break;
            }

            return res;
        }

        #endregion

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity",
            Justification = "High cyclomatic complexity is not a problem because method body consists of simple conditional statements.")]
        public static bool GetDisarmText(IUnit unit, DisarmEvent evnt, out string text, out IPartition partition)
        {
            text = String.Empty;

            partition = null;

            // Same partition rule as GetArmText: an unknown partition number makes the call return
            // false with empty text.
            if (evnt.PartitionNumber.HasValue)
            {
                partition = unit.Device.GetPartitionByNumber(evnt.PartitionNumber.Value);

                if (partition == null)
                {
                    return false;
                }
            }

            // This block mirrors GetArmTextCore case for case, using the Disarm string ids.
            if (!evnt.Source.HasValue)
            {
                text = GTLocalizer.GetString(GTStringId.MainPageEventDisarm);
            }
            else
            {
                switch (evnt.Source.Value)
                {
                    case ArmDisarmSource.Outside:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmDoor);
                        break;
                    // Touch shares the door text with Outside, as in the arm texts.
                    case ArmDisarmSource.Touch:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmDoor);
                        break;
                    case ArmDisarmSource.Phone:
                        // As with arming, a non-empty phone value selects the format with a
                        // placeholder; otherwise the plain text is used.
                        text = String.IsNullOrEmpty(evnt.Phone)
                            ? GTLocalizer.GetString(GTStringId.MainPageEventDisarmPhone)
                            : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventDisarmPhoneNum), evnt.Phone);
                        break;
                    case ArmDisarmSource.Remote:
                        text = String.IsNullOrEmpty(evnt.Phone)
                            ? GTLocalizer.GetString(GTStringId.MainPageEventDisarmRemote)
                            : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventDisarmRemoteNum), evnt.Phone);
                        break;
                    case ArmDisarmSource.Responsible:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmResp);
                        break;
                    case ArmDisarmSource.Time:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmTimer);
                        break;
                    case ArmDisarmSource.Menu:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmMenu);
                        break;
                    case ArmDisarmSource.Inactive:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmInactive);
                        break;
                    case ArmDisarmSource.Software:
                        text = String.IsNullOrEmpty(evnt.Phone)
                            ? GTLocalizer.GetString(GTStringId.MainPageEventDisarmSoft)
                            : String.Format(GTLocalizer.GetString(GTStringId.MainPageEventDisarmSoftNum), evnt.Phone);
                        break;
                    case ArmDisarmSource.AutoArmForce:
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarmAutoForce);
                        break;
                    default:
                        // A source with no text of its own gives the generic disarm text.
                        text = GTLocalizer.GetString(GTStringId.MainPageEventDisarm);
                        break;
                }
            }

            if (partition != null)
            {
                // Prefixing works as in GetArmText: the partition name comes first, then the text
                // with a lowered first letter.
                text = StringUtils.ConcatStrings(
                    " ", partition.Name, StringUtils.LowFirstLetter(text));
            }

            return true;
        }

        /// <summary>
        /// Returns null when there is no info, no source, a source other than Outside or Touch, an
        /// empty key field, or no match.
        /// </summary>
        public static IResponsible FindResponsible(IUnit unit, IArmDisarmInfo info)
        {
            if (info == null || info.Source == null)
            {
                return null;
            }

            // Outside reports are matched by TouchKeyCode against every IResponsible element in
            // the unit's session. The comparison is ordinal and ignores case, and the first match
            // wins if codes repeat.
            if (info.Source == ArmDisarmSource.Outside)
            {
                return String.IsNullOrEmpty(info.TouchKeyCode)
                    ? null
                    : unit.Session.GetElements<IResponsible>()
                          .FirstOrDefault(
                              responsible => String.Equals(
                                  responsible.TouchKeyCode, info.TouchKeyCode, StringComparison.OrdinalIgnoreCase));
            }

            // Touch reports are matched by TouchKeyName, but only among the unit's own
            // Responsibles, not the whole session.
            if (info.Source == ArmDisarmSource.Touch)
            {
                return String.IsNullOrEmpty(info.TouchKeyName)
                    ? null
                    : unit.Responsibles.FirstOrDefault(
                        responsible => String.Equals(
                            responsible.TouchKeyName, info.TouchKeyName, StringComparison.OrdinalIgnoreCase));
            }

            return null;
        }

        public static bool GetInputActiveTxt(IUnit unit, InputActiveEvent evnt, out string text, out IInput input)
        {
            IPartition[] partitions;

            text = String.Empty;

            // An unknown input number fails the call with empty text and a null input.
            input = unit.Device.GetInputByNumber(evnt.Number);

            if (input == null)
            {
                return false;
            }

            // The true flag is passed as the passive handler also passes it.
            partitions = input.Device.GetPartitionsByNumbers(evnt.PartitionNumbers, true);

            // True is passed here, while the passive handler passes false to the same builder.
            text = TextHelper.GetInputFrontEventText(input, partitions, true);

            return true;
        }

        public static bool GetCaseOpenEventText(IUnit unit, out String text)
        {
            text = String.Empty;

            // Devices whose features report no case-open sensor get false, so their case-open
            // events are not logged.
            if (!unit.Device.GetFeatures().CaseOpenSensor)
            {
                return false;
            }

            text = TextHelper.GetCaseOpenEventText();

            return true;
        }
    }
}
