/*
 * Persisted map drawing settings: colours for points, lines, arrows, the measurer and unit markers
 * in normal and selected states, a latitude and longitude correction, marker options and the
 * coordinate display format. GetColor and SetColor reach each colour through a MapColorId, mapping
 * each id to one property. The coordinate format is held only as a strategy object; the serialized
 * CoordinateDisplayFormat property is read from that strategy and, when set, replaces it.
 */
using System.Drawing;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Client.Maps.CoordinatePresentation;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Client.Config
{
	[DataContract]
	public class MapSettingsConfig : ConfigBase
	{
		public MapSettingsConfig()
		{
		}

		[DataMember]
		public Color PointColor { get; set; }
		[DataMember]
		public Color LineColor { get; set; }
		[DataMember]
		public Color ArrowColor { get; set; }

		[DataMember]
		public Color SelectedPointColor { get; set; }
		[DataMember]
		public Color SelectedLineColor { get; set; }
		[DataMember]
		public Color SelectedArrowColor { get; set; }

		[DataMember]
		public Color MeasurerPointColor { get; set; }
		[DataMember]
		public Color MeasurerLineColor { get; set; }

		[DataMember]
		public Color UnitMarkerColor { get; set; }
		[DataMember]
		public Color SelectedUnitMarkerColor { get; set; }
		[DataMember]
		public Color OutsideUnitMarkerColor { get; set; }

		[DataMember]
		public double CorrectionLongitude { get; set; }
		[DataMember]
		public double CorrectionLatitude { get; set; }

		[DataMember]
		public bool DrawOutsideUnitMarkers { get; set; }
		[DataMember]
		public bool DrawNumbersOnUnitMarkers { get; set; }

		/// <summary>
		/// Serialized in place of the strategy object: getting returns the current strategy's
		/// Format, and setting a different format builds the matching strategy. Any value other
		/// than Degrees or DegreesMinutesSeconds throws InternalException.
		/// </summary>
		[DataMember]
		public CoordinateDisplayFormat CoordinateDisplayFormat
		{
			get { return CoordinateDisplayStrategy.Format; }
			set
			{
				// Setting the same format again keeps the existing strategy instance instead of
				// creating a new one.
				if (CoordinateDisplayFormat == value) return;
				switch (value)
				{
					case CoordinateDisplayFormat.Degrees:
						CoordinateDisplayStrategy = new CoordinateDegreesDisplayStrategy();
						break;
					case CoordinateDisplayFormat.DegreesMinutesSeconds:
						CoordinateDisplayStrategy = new CoordinateDegreesMinutesSecondsDisplayStrategy();
						break;
					default:
						throw new InternalException();
				}
			}
		}

		/// <summary>
		/// The active coordinate formatter; only this class replaces it, through the
		/// CoordinateDisplayFormat setter or in SetDefaultValues.
		/// </summary>
		public CoordinateDisplayStrategy CoordinateDisplayStrategy { get; private set; }

		protected override void SetDefaultValues()
		{
			// Ordinary track elements use three shades of teal that darken from point to line to
			// arrow.
			PointColor = Color.FromArgb(0, 155, 155);
			LineColor = Color.FromArgb(0, 100, 100);
			ArrowColor = Color.FromArgb(0, 89, 89);

			SelectedPointColor = Color.FromArgb(64, 64, 255);
			SelectedLineColor = Color.FromArgb(0, 64, 128);
			SelectedArrowColor = Color.Maroon;

			MeasurerPointColor = Color.Plum;
			MeasurerLineColor = Color.FromArgb(91, 91, 255);

			UnitMarkerColor = Color.Yellow;
			// Selected and unselected unit markers share the same default yellow, so marker colour
			// shows no selection until one of them is changed.
			SelectedUnitMarkerColor = Color.Yellow;
			OutsideUnitMarkerColor = Color.White;

			CorrectionLongitude = 0d;
			CorrectionLatitude = 0d;

			DrawOutsideUnitMarkers = true;
			DrawNumbersOnUnitMarkers = true;

			// Degrees-minutes-seconds is the default format; the strategy is assigned directly,
			// bypassing the format setter and its equality check.
			CoordinateDisplayStrategy = new CoordinateDegreesMinutesSecondsDisplayStrategy();
		}

		/// <summary>
		/// Writes the single colour property that matches colorId. An id without a case throws
		/// InternalException, so a new MapColorId member needs a case here and in GetColor.
		/// </summary>
		public void SetColor(MapColorId colorId, Color color)
		{
			switch (colorId)
			{
				case MapColorId.Point:
					PointColor = color;
					break;
				case MapColorId.Line:
					LineColor = color;
					break;
				case MapColorId.Arrow:
					ArrowColor = color;
					break;
				case MapColorId.SelectedPoint:
					SelectedPointColor = color;
					break;
				case MapColorId.SelectedLine:
					SelectedLineColor = color;
					break;
				case MapColorId.SelectedArrow:
					SelectedArrowColor = color;
					break;
				case MapColorId.MeasurerPoint:
					MeasurerPointColor = color;
					break;
				case MapColorId.MeasurerLine:
					MeasurerLineColor = color;
					break;
				case MapColorId.UnitMarker:
					UnitMarkerColor = color;
					break;
				case MapColorId.SelectedUnitMarker:
					SelectedUnitMarkerColor = color;
					break;
				case MapColorId.OutsideUnitMarker:
					OutsideUnitMarkerColor = color;
					break;
				default:
					throw new InternalException();
			}
		}

		/// <summary>
		/// Uses the same id-to-property mapping as SetColor; for example GetColor(MapColorId.Arrow)
		/// returns ArrowColor, which defaults to (0, 89, 89).
		/// </summary>
		public Color GetColor(MapColorId colorId)
		{
			switch (colorId)
			{
				case MapColorId.Point:
					return PointColor;
				case MapColorId.Line:
					return LineColor;
				case MapColorId.Arrow:
					return ArrowColor;
				case MapColorId.SelectedPoint:
					return SelectedPointColor;
				case MapColorId.SelectedLine:
					return SelectedLineColor;
				case MapColorId.SelectedArrow:
					return SelectedArrowColor;
				case MapColorId.MeasurerPoint:
					return MeasurerPointColor;
				case MapColorId.MeasurerLine:
					return MeasurerLineColor;
				case MapColorId.UnitMarker:
					return UnitMarkerColor;
				case MapColorId.SelectedUnitMarker:
					return SelectedUnitMarkerColor;
				case MapColorId.OutsideUnitMarker:
					return OutsideUnitMarkerColor;
				default:
					throw new InternalException();
			}
		}
	}
}
