/*
 * Looks up a map item's track and passes it to its own GeoTrackRender. It either draws the whole
 * track with lookup points or draws the item's marker at the track's last point. An item without a
 * track draws nothing.
 */
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Common.Maps;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class MapItemRender : MapContentRenderBase
	{
		readonly ScreenPointRender screenPointRender;
		readonly GeoTrackRender geoTrackRender;

		public MapItemRender(MapControl map): base(map)
		{
			screenPointRender = new ScreenPointRender(map);
			geoTrackRender = new GeoTrackRender(map);
		}

		/// <summary>
		/// With numbers turned off, a single space is passed on, and the marker painter measures
		/// that text to size the marker.
		/// </summary>
		string GetUnitNumberString(IMapItem mapItem)
		{
			if (!GTClient.Instance.Config.Settings.Map.DrawNumbersOnUnitMarkers)
				return " ";

			return mapItem.MarkerText;
		}

		public void DrawMapItemLastPoint(Graphics gr, IMapItem mapItem, bool isSelected)
		{
			var track = Map.MapItemList.GetTrack(mapItem);
			if (track == null)
				return;

			var unitNumberString = GetUnitNumberString(mapItem);
			geoTrackRender.DrawMarker(gr, track.LastPoint, isSelected, unitNumberString, mapItem.GetMarkerPainter(Map));
		}

		public void DrawMapItem(Graphics gr, IMapItem mapItem, bool isSelected)
		{
			var track = Map.MapItemList.GetTrack(mapItem);
			if (track == null)
				return;

			geoTrackRender.DrawGeoTrack(gr, track, isSelected, true);
		}
	}
}
