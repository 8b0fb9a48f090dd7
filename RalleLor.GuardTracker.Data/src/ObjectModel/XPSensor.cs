/*
 * Stores a sensor as a persistent object with a name, a formula and a unit of measure, and
 * validates it before use. Full validation checks the name and then the formula, stopping at the
 * first failure, while a per-property check runs one rule on its own. Deleting the sensor first
 * unlinks all its inputs, and Assign copies the three text values from another sensor.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Extensions;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
	/// <summary>
	/// Sensor whose reading comes from a formula; it needs a name and a formula that can be
	/// evaluated.
	/// </summary>
	internal class XPSensor : XPValidatedElement, ISensor
	{
		/// <summary>
		/// Backing fields change only through SetPropertyValue in the setters, so each change goes
		/// through the persistent object's change handling.
		/// </summary>
		private string name;
		private string expression;
		private string unitMeasure;

		#region Construction

		public XPSensor(Session session)
			: base(session)
		{ }

		#endregion

		#region Association Properties

		[Association]
		[Browsable(false)]
		public XPCollection<XPInput> Inputs
		{
			get { return GetCollection<XPInput>(nameof(Inputs)); }
		}

		#endregion

		public override string ToString()
		{
			return this.GetCaption();
		}

		/// <summary>
		/// Copies only the three text values; linked inputs stay as they are, and a source that is
		/// not a sensor leaves this object unchanged.
		/// </summary>
		public override void Assign(XPElement obj)
		{
			var sensor = obj as XPSensor;
			if (sensor == null)
				return;

			Name = sensor.Name;
			Expression = sensor.Expression;
			UnitMeasure = sensor.UnitMeasure;
		}

		public override void Visit(IXPElementVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override void Visit(IElementVisitor visitor)
		{
			// The cast selects the visitor's ISensor overload rather than the XP one.
			visitor.Visit((ISensor) this);
		}

		#region Events

		protected override void OnDeleting()
		{
			base.OnDeleting();

			// Inputs are removed from the end, because each Remove shifts the later indexes. This
			// clears every input link before the sensor goes.
			for (int i = Inputs.Count - 1; i >= 0; i--)
				Inputs.Remove(Inputs[i]);
		}

		#endregion

		#region Validation

		private bool ValidateName(ErrorInfo info)
		{
			// Only null or empty is rejected, so a name made of spaces passes.
			if (string.IsNullOrEmpty(Name))
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSensorName);
				info.ErrorType = ErrorType.Critical;
				return false;
			}
			return true;
		}

		private bool ValidateExpression(ErrorInfo info)
		{
			// An empty formula fails here before any evaluation is tried.
			if (string.IsNullOrEmpty(Expression))
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidSensorExpression);
				info.ErrorType = ErrorType.Critical;
				return false;
			}
			// The formula is evaluated once with fixed sample arguments; a null result means it
			// cannot be evaluated.
			if (this.CalcExpression(1.0, 1.28575637) == null)
			{
				info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_ExpressionCalculationError);
				info.ErrorType = ErrorType.Critical;
				return false;
			}
			return true;
		}

		protected override void GetErrorCore(ErrorInfo info)
		{
			// Only the first failing check is reported.
			if (!ValidateName(info)) return;
			if (!ValidateExpression(info)) return;
		}

		/// <summary>
		/// Any other property, such as UnitMeasure, leaves info untouched, so it has no rule of its
		/// own.
		/// </summary>
		protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
		{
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

		[LocalizedDisplayName("Sensor.Name")]
		[Size(255)]
		[SortOrder(0)]
		public string Name
		{
			get { return name; }
			set { SetPropertyValue(nameof(Name), ref name, value); }
		}

		[LocalizedDisplayName("Sensor.Expression")]
		[Size(255)]
		[SortOrder(1)]
		public string Expression
		{
			get { return expression; }
			set { SetPropertyValue(nameof(Expression), ref expression, value); }
		}

		[LocalizedDisplayName("Sensor.UnitMeasure")]
		[Size(255)]
		[SortOrder(2)]
		public string UnitMeasure
		{
			get { return unitMeasure; }
			set { SetPropertyValue(nameof(UnitMeasure), ref unitMeasure, value); }
		}

		#region IElement Members

		void IElement.Reload() => Reload();

		void IElement.Delete() => Delete();

		#endregion
	}
}
