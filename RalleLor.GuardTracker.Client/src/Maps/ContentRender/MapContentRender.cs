/*
 * Draws one frame of map content. The screen points mapper is cleared first, so pixel lookups
 * reflect only this pass. Anti-aliasing is then on while unit tracks, unit markers and the
 * measurer are drawn. The caller's smoothing mode is restored even if drawing throws.
 */
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.Utils;
using System.Drawing;

namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	class MapContentRender : MapContentRenderBase
	{
		readonly MapItemRender mapItemRender;
		readonly GeoTrackRender geoTrackRender;

		public MapContentRender(MapControl map) 
			: base(map)
		{
			mapItemRender = new MapItemRender(map);
			geoTrackRender = new GeoTrackRender(map);
		}

		string GetUnitNumberString(IMapItem mapItem)
		{
			if (!GTClient.Instance.Config.Settings.Map.DrawNumbersOnUnitMarkers)
				return " ";

			return mapItem.MarkerText;
		}

		delegate void DrawingMethod(Graphics gr, IMapItem mapItem, bool isSelected);

		void DrawNotSelectedUnits(Graphics gr, DrawingMethod draw)
		{
			foreach (var mapItem in Map.MapItemList)
			{
				var isSelected = Map.SelectedMapItem == mapItem;
				if (isSelected)
					continue;
				draw(gr, mapItem, isSelected);
			}
		}

		/// <summary>
		/// All tracks go down before any marker so that markers sit above tracks. The selected unit
		/// comes last, so its drawing is on top and its mapper entries override earlier ones on
		/// shared pixels.
		/// </summary>
		void DrawMapItems(Graphics gr)
		{
			DrawNotSelectedUnits(gr, mapItemRender.DrawMapItem);
			DrawNotSelectedUnits(gr, mapItemRender.DrawMapItemLastPoint);

			// draw selected unit after others to make it visible
			if (Map.SelectedMapItem != null)
			{
				mapItemRender.DrawMapItem(gr, Map.SelectedMapItem, true);
				mapItemRender.DrawMapItemLastPoint(gr, Map.SelectedMapItem, true);
			}
		}

		void DrawMeasurer(Graphics gr)
		{
			if (Map.MeasurerEnabled)
			{
				geoTrackRender.DrawMeasurer(gr,	Map.MeasurerTrack);
			}
		}

		public void DrawContent(Graphics gr)
		{
			Map.ScreenPointsMapper.Clear();

			var smoothing = gr.SmoothingMode;
			gr.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			try
			{
				DrawMapItems(gr);
				DrawMeasurer(gr);
			}
			finally
			{
				gr.SmoothingMode = smoothing;
			}
		}
	}
}
