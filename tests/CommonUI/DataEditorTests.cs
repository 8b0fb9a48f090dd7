/*
 * Checks mobile-number validation on a vehicle's device through DevExpress's IDXDataErrorInfo. Two
 * vehicles are created in one in-memory session. The second is first given a malformed number,
 * then another spelling of the first vehicle's number.
 */
using DevExpress.XtraEditors.DXErrorProvider;
using NUnit.Framework;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel;

namespace RalleLor.GuardTracker.Tests.CommonUI
{
    [TestFixture]
    public class DataEditorTests
    {
        private static ErrorInfo GetPropertyError(object element, string propertyName)
        {
            // Fills a fresh ErrorInfo through the element's IDXDataErrorInfo, and the cast fails
            // if the element does not implement it.
            var info = new ErrorInfo();
            ((IDXDataErrorInfo)element).GetPropertyError(propertyName, info);
            return info;
        }

        [Test]
        public void DeviceMobile_InvalidOrHeldByAnotherUnit_IsACriticalError()
        {
            var session = new ElementSession();
            var first = (Vehicle)session.CreateElement(typeof(IVehicle));
            var second = (Vehicle)session.CreateElement(typeof(IVehicle));
            first.Name = "Truck";
            first.Device.MobileNumber = "+79001234567";
            second.Device.MobileNumber = "12";

            var invalid = GetPropertyError(second.Device, "MobileNumber");
            Assert.That(invalid.ErrorType, Is.EqualTo(ErrorType.Critical));
            Assert.That(invalid.ErrorText, Is.EqualTo(GTLocalizer.GetString(GTStringId.Msg_InvalidMobile)));

            // This is the first vehicle's number written with a leading 8, so the duplicate check
            // must compare normalized numbers, and its text names the unit that holds the number.
            second.Device.MobileNumber = "89001234567";
            var duplicate = GetPropertyError(second.Device, "MobileNumber");
            Assert.That(duplicate.ErrorType, Is.EqualTo(ErrorType.Critical));
            Assert.That(duplicate.ErrorText, Does.Contain("Truck"));
        }
    }
}
