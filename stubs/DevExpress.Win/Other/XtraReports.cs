// Stand-in for DevExpress.XtraReports.UI: a report is the rows of its data source; CreateDocument takes a
// snapshot of them as text, and the print tool's preview form shows that snapshot as a table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraReports.UI
{
    public class XtraReport : Component
    {
        public object DataSource { get; set; }
        public string DisplayName { get; set; }

        internal string[] DocumentColumns { get; private set; } = new string[0];
        internal List<string[]> DocumentRows { get; } = new List<string[]>();

        // Takes the captions and the text of every field of every row.
        public void CreateDocument()
        {
            DocumentRows.Clear();
            var list = DataSource is IListSource source ? source.GetList() : DataSource as IList;
            if (list == null) {
                DocumentColumns = new string[0];
                return;
            }
            // Every browsable property becomes a column here, taken from ITypedList or else from
            // the first item's type, whereas an XtraReport prints only the controls placed in its
            // bands.
            var properties = list is ITypedList typed ? typed.GetItemProperties(null)
                : list.Count > 0 && list[0] != null ? TypeDescriptor.GetProperties(list[0]) : new PropertyDescriptorCollection(new PropertyDescriptor[0]);
            var browsable = properties.Cast<PropertyDescriptor>().Where(p => p.IsBrowsable).ToArray();
            DocumentColumns = browsable.Select(p => p.DisplayName).ToArray();
            foreach (var row in list)
                DocumentRows.Add(browsable.Select(p => row == null ? string.Empty : Convert.ToString(p.GetValue(row), CultureInfo.CurrentCulture) ?? string.Empty).ToArray());
        }
    }

    public class PrintControl
    {
        /// <summary>
        /// Stored only; unlike DevExpress, nothing in this stub changes the units it shows by this
        /// value.
        /// </summary>
        public bool IsMetric { get; set; }
    }

    public class PrintPreviewForm : Form
    {
        internal PrintPreviewForm(XtraReport report)
        {
            Text = report.DisplayName ?? "Preview";
            Size = new Size(800, 600);
            var grid = new DataGridView {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                BackgroundColor = SystemColors.Window, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells
            };
            foreach (var caption in report.DocumentColumns)
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = caption, SortMode = DataGridViewColumnSortMode.NotSortable });
            if (grid.Columns.Count > 0)
                foreach (var row in report.DocumentRows)
                    grid.Rows.Add(row.Cast<object>().ToArray());
            Controls.Add(grid);
        }

        public PrintControl PrintControl { get; } = new PrintControl();
    }

    public class ReportPrintTool
    {
        readonly XtraReport report;
        PrintPreviewForm previewForm;

        public ReportPrintTool(XtraReport report, bool createDocument)
        {
            this.report = report;
            if (createDocument)
                report.CreateDocument();
        }

        public PrintPreviewForm PreviewForm => previewForm ?? (previewForm = new PrintPreviewForm(report));
    }
}
