using System.Windows.Forms;

using DevExpress.XtraEditors;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Config;
using RalleLor.GuardTracker.Client.Maps;
using RalleLor.GuardTracker.Client.Resources;

namespace RalleLor.GuardTracker.Client.Logging
{
    /// <summary>
    /// The window of the log panel that shows a record's points on a map (Config.Log.MapForm): the
    /// map is saved back into the config when the window closes.
    /// </summary>
    internal class LogMapForm : XtraForm
    {
        private readonly MapFormConfig config;
        private readonly MapControl map;

        public LogMapForm(MapFormConfig config)
        {
            this.config = config;

            map = new MapControl { Dock = DockStyle.Fill };
            Controls.Add(map);
            Icon = Icons.Maps;
            ShowInTaskbar = false;

            map.Init(config.Map);
            config.FormLayout.Hook(this);
        }

        public MapControl Map
        {
            get { return map; }
        }

        /// <summary>
        /// Replaces the shown record by this one and centres the map on its last point.
        /// </summary>
        public void ShowRecord(IRecord record)
        {
            var item = new RecordMapItem(record);
            Text = record.Message;

            map.MapItemList.BeginUpdate();
            try
            {
                map.MapItemList.Clear();
                map.MapItemList.Add(item);
            }
            finally
            {
                map.MapItemList.EndUpdate();
            }
            map.ShowOnMap(item);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.Cancel)
                return;

            map.Flush();
            config.FormLayout.Reset();
        }
    }
}
