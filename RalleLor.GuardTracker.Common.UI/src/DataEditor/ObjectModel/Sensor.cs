/*
 * Editor-side sensor with a name, a calculation expression and a unit label. Validation requires a
 * non-empty name. It also requires an expression that is non-empty and that yields a value when
 * the CalcExpression extension evaluates it on fixed sample inputs. The object-level check stops
 * at the first failure, with the name checked first.
 */
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.XtraEditors.DXErrorProvider;


namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    public class Sensor : ValidatedElement, ISensor
    {
        
        private string name;
        private string expression;
        private string unitMeasure;

        public Sensor(ElementSession session) : base(session) { }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override string ToString()
        {
            return ((ISensor)this).GetCaption();
        }

        #region Error Handling

        /// <summary>
        /// A null or empty name is a critical error; there are no other rules on its content.
        /// </summary>
        private bool ValidateName(ErrorInfo info)
        {
            if (string.IsNullOrEmpty(Name))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSensorName);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Emptiness is checked first, so CalcExpression never runs on a null or empty expression.
        /// </summary>
        private bool ValidateExpression(ErrorInfo info)
        {
            if (string.IsNullOrEmpty(Expression))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSensorExpression);
                info.ErrorType = ErrorType.Critical;
                return false;
            }

            // This is a trial evaluation with fixed arguments: a null result counts as a
            // calculation error, and any non-null result passes with the value thrown away.
            if (!this.CalcExpression(1, 1.28575637).HasValue)
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_ExpressionCalculationError);
                info.ErrorType = ErrorType.Critical;
                return false;
            }

            return true;
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            // When the name fails, the expression is not evaluated and info keeps the name
            // message.
            if (!ValidateName(info))
                return;

            if (!ValidateExpression(info))
                return; 
        }

        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            // UnitMeasure has no case here, so no unit value is ever reported as an error.
            switch (propertyName)
            {
                case nameof(Name): 
                    ValidateName(info);
                    break;
                case nameof(Expression):
                    ValidateExpression(info);
                    break;
            }
        }

        #endregion

        #region Properties

        [LocalizedDisplayName("Sensor.Name")]
        [SortOrder(0)]
        public string Name
        {
            get => name;
            set => SetPropertyValue(nameof(Name), ref name, value);
        }

        [LocalizedDisplayName("Sensor.Expression")]
        [SortOrder(1)]
        public string Expression
        {
            get => expression;
            set => SetPropertyValue(nameof(Expression), ref expression, value);
        }


        /// <summary>
        /// A free-text label with no validation.
        /// </summary>
        [LocalizedDisplayName("Sensor.UnitMeasure")]
        [SortOrder(2)]
        public string UnitMeasure
        {
            get => unitMeasure;
            set => SetPropertyValue(nameof(UnitMeasure), ref unitMeasure, value);
        }

        #endregion
        
    }
}
