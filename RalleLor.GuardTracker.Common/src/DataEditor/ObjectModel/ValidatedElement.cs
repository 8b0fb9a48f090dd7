/*
 * Base class for editable elements that report validation errors through DevExpress's
 * IDXDataErrorInfo. Both interface methods are implemented explicitly and forward to abstract
 * hooks that subclasses implement. Property errors are looked up by the last segment of the
 * property name.
 */
using System;
using DevExpress.XtraEditors.DXErrorProvider;

namespace RalleLor.GuardTracker.Common.DataEditor.ObjectModel
{
    public abstract class ValidatedElement : Element, IDXDataErrorInfo
    {
        public ValidatedElement(ElementSession session) : base(session)
        {
        }

        void IDXDataErrorInfo.GetError(ErrorInfo info)
        {
            GetErrorCore(info);
        }

        void IDXDataErrorInfo.GetPropertyError(String propertyName,
            ErrorInfo info)
        {
            // A bound path such as "Unit.Number" becomes "Number", and a plain name passes through
            // unchanged.
            var propertyNameParts = propertyName.Split('.');
            var realPropertyName = propertyNameParts.Length == 0 ? String.Empty :
                propertyNameParts[propertyNameParts.Length - 1];
            GetPropertyErrorCore(realPropertyName, info);
        }

        protected abstract void GetPropertyErrorCore(String propertyName, ErrorInfo info);
        protected abstract void GetErrorCore(ErrorInfo info);
    }
}
