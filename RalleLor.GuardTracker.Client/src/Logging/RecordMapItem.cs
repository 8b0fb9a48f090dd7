/*
 * Adapts a logged record to the map's IMapItem contract so its track can be drawn. The geo points
 * come from the server by record Id, while marker text, tooltips, context menu and marker painter
 * are delegated to the record's unit map item when that unit is known. Without a unit it falls
 * back to empty text, a plain coordinate tooltip, no menu and a circle marker.
 */
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Properties;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using DevExpress.Utils.Menu;
using RalleLor.GuardTracker.Client.Maps.ContentRender;
using RalleLor.GuardTracker.Client.Logging.RecordVirtualization;
using RalleLor.GuardTracker.Common.Config;

namespace RalleLor.GuardTracker.Client.Logging
{
	class RecordMapItem : IMapItem    
	{
		private readonly IRecord record;
		readonly IMapItem unitMapItem;

		public RecordMapItem(IRecord record)
		{
			this.record = record;

			// The unit is looked up only once, here; if it is absent at this point, the item keeps
			// the fallbacks for its whole lifetime.
			IUnit unitById = GTClient.Instance.ObjectManager.GetUnitById(record.UnitId);
			if (unitById != null)
				unitMapItem = unitById.GetMapItem();
		}

		public IRecord Record
		{
			get { return record; }
		}

		public override bool Equals(object obj)
		{
			RecordMapItem recordMapItem = obj as RecordMapItem;
			if (recordMapItem == null)
				return false;

			return Record.Id.Equals(recordMapItem.Record.Id);
		}

		/// <summary>
		/// Equality and hashing both use only the record Id, so two instances for the same record
		/// are interchangeable as keys.
		/// </summary>
		public override int GetHashCode()
		{
			return (int)Record.Id;
		}

		#region IMapItem Members

		string IMapItem.MarkerText
		{
			get { return unitMapItem == null ? string.Empty : unitMapItem.MarkerText; }
		}

		bool IMapItem.IsAddressLocationSupported
		{
			get { return false; }
		}

		bool IMapItem.IsAddressLocationValid
		{
			// Address locations are not supported, so reading this property and calling
			// SetAddressLocation both throw InternalException.
			get { throw new InternalException(); }
		}

		void IMapItem.InitTrack(MapControl map, GeoTrack track, FilterConfigInfo filter)
		{
			track.Clear();
			track.OutOfMemory = false;

			GeoPointsResult geoPointsResult = GTClient.Instance.ConnectionManager.InvokeCall(
				server => server.MapService.GetRecordGeoPoints(Record.Id, filter)
			);
			// When the server reports OutOfMemory, the track is left empty with the flag set;
			// otherwise each point is converted and appended in the order it was received.
			if (geoPointsResult.OutOfMemory)
				track.OutOfMemory = true;
			else if (!MiscUtils.IsArrayNullOrEmpty(geoPointsResult.GeoPoints))
			{
				foreach (IGeoPoint item in geoPointsResult.GeoPoints)
				{
					GeoPoint geoPoint = item.CreatePoint();
					track.Add(geoPoint);
				}
			}
		}

		SuperToolTip IMapItem.GetToolTip(GeoPoint point, bool detailed)
		{
			return unitMapItem == null ? ToolTipHelper.GetSimpleSuperTip(MapHelper.GetGeoPointToolTipText(point)) : unitMapItem.GetToolTip(point, detailed);
		}

		void IMapItem.SetAddressLocation(GeoPoint point)
		{
			throw new InternalException();
		}

		DXPopupMenu IMapItem.GetContextMenu(bool mapMenuEnabled)
		{
			return unitMapItem == null ? null : unitMapItem.GetContextMenu(mapMenuEnabled);
		}

		MarkerPainter IMapItem.GetMarkerPainter(MapControl map)
		{
			return unitMapItem == null ? new CircleMarkerPainter(map) : unitMapItem.GetMarkerPainter(map);
		}

		#endregion
	}
}
