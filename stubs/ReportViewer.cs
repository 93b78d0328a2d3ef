// Stand-in for Microsoft's ReportViewer (Microsoft.Reporting.WinForms), which no registry here serves.
// It lays nothing out: RefreshReport shows the text that LocalReport.Render gives.
using System.Drawing.Printing;
using System.Text;
using System.Windows.Forms;

namespace Microsoft.Reporting.WinForms
{
    public enum DisplayMode { Normal, PrintLayout }

    public enum ZoomMode { FullPage, PageWidth, Percent }

    public class ReportViewer : UserControl
    {
        private readonly TextBox _texto = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };

        internal PageSettings PaginaDefinida { get; private set; }

        public ReportViewer()
        {
            this.LocalReport = new LocalReport { Viewer = this };
            this.Controls.Add(this._texto);
        }

        public LocalReport LocalReport { get; private set; }
        public DisplayMode DisplayMode { get; private set; }
        public ZoomMode ZoomMode { get; set; } = ZoomMode.Percent;
        public int ZoomPercent { get; set; } = 100;
        public bool ShowBackButton { get; set; } = true;
        public bool ShowContextMenu { get; set; } = true;
        public bool ShowCredentialPrompts { get; set; } = true;
        public bool ShowDocumentMapButton { get; set; } = true;
        public bool ShowExportButton { get; set; } = true;
        public bool ShowFindControls { get; set; } = true;
        public bool ShowParameterPrompts { get; set; } = true;
        public bool ShowPrintButton { get; set; } = true;
        public bool ShowPromptAreaButton { get; set; } = true;
        public bool ShowRefreshButton { get; set; } = true;
        public bool ShowStopButton { get; set; } = true;

        /// <summary>
        /// Only stores the mode here, while the real viewer switches its display to print layout.
        /// </summary>
        public void SetDisplayMode(DisplayMode mode)
        {
            this.DisplayMode = mode;
        }

        /// <summary>
        /// Without an earlier SetPageSettings this gives default PageSettings, whereas the real
        /// viewer takes them from the report's own page setup.
        /// </summary>
        public PageSettings GetPageSettings()
        {
            return this.PaginaDefinida ?? new PageSettings();
        }

        public void SetPageSettings(PageSettings pageSettings)
        {
            this.PaginaDefinida = pageSettings;
        }

        public void RefreshReport()
        {
            this._texto.Text = Encoding.UTF8.GetString(this.LocalReport.Render("PDF"));
        }

        public void Clear()
        {
            this._texto.Clear();
        }
    }
}
