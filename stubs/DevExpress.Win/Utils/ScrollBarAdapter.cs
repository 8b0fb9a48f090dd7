// Stand-in for DevExpress.Utils.ScrollBarAdapter: long-valued scroll position kept in step with a WinForms
// scroll bar.
using System;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ScrollBarAdapter
    {
        readonly ScrollBar scrollBar;
        long value, largeChange = 1, maximum = 100;
        int updateLevel;
        bool applying;

        public ScrollBarAdapter(ScrollBar scrollBar) { this.scrollBar = scrollBar; }

        public event EventHandler ValueChanged;

        public long Value { get => value; set => this.value = value; }
        public long LargeChange { get => largeChange; set => largeChange = Math.Max(1, value); }
        public long Maximum { get => maximum; set => maximum = Math.Max(0, value); }

        public void Activate()
        {
            scrollBar.ValueChanged -= OnScrollBarValueChanged;
            scrollBar.ValueChanged += OnScrollBarValueChanged;
        }

        public void BeginUpdate() { updateLevel++; }
        public void EndUpdate() { if (updateLevel > 0) updateLevel--; }

        // Pushes the values to the scroll bar; a changed position raises ValueChanged through the bar.
        public void ApplyValuesToScrollBar()
        {
            var bar = scrollBar;
            int max = (int)Math.Min(int.MaxValue, maximum);
            int large = (int)Math.Min(int.MaxValue, Math.Max(1, largeChange));
            long top = Math.Max(0, maximum - largeChange + 1);
            value = Math.Max(0, Math.Min(value, top));
            applying = true;
            try {
                bar.Minimum = 0;
                if (bar.Value > max)
                    bar.Value = max;
                bar.Maximum = max;
                bar.LargeChange = large;
                bar.SmallChange = Math.Max(1, large / 10);
            } finally {
                applying = false;
            }
            if (bar.Value != (int)value)
                bar.Value = (int)value;
        }

        void OnScrollBarValueChanged(object sender, EventArgs e)
        {
            if (applying)
                return;
            value = scrollBar.Value;
            if (updateLevel == 0)
                ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
