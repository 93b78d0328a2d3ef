/*
 * Static helpers that show and close a ReportViewer. Both Show overloads apply the same fixed
 * display settings and then refresh; the second also replaces the page margins first. Close
 * releases the local report and then the control itself.
 */
using System;
using System.Drawing.Printing;
using Microsoft.Reporting.WinForms;

namespace VistoriaPro.OIC.Relatorios
{
    public static class Viewer
    {
        static public void Close(Microsoft.Reporting.WinForms.ReportViewer v)
        {
            // Null is ignored, and any ObjectDisposedException raised while disposing or clearing
            // is caught and dropped.
            if (v != null)
            {
                try
                {
                    if (v.LocalReport != null && !v.IsDisposed)
                    {
                        v.LocalReport.Dispose();
                    }
                    v.Clear();
                    v.Dispose();
                }
                catch (ObjectDisposedException) { }
            }
        }

        static public void Show(Microsoft.Reporting.WinForms.ReportViewer v)
        {
            if (v != null && !v.IsDisposed)
            {
                SetReportViewerProperties(v);

                v.RefreshReport();
                v.Refresh();
            }
        }

        static public void Show(Microsoft.Reporting.WinForms.ReportViewer v, double margemEsquerda, double margemDireita, double margemTopo, double margemInferior)
        {
            if (v != null && !v.IsDisposed)
            {
                //Getting and setting page margins
                PageSettings ps = v.GetPageSettings();
                // Each value is divided by 0.25, which multiplies it by 4, and is rounded to an
                // integer, because Margins takes hundredths of an inch; for example, 2.5 gives 10
                // and 1.3 gives 5.2, which rounds to 5.
                ps.Margins = new Margins(
                    (int)Math.Round(margemEsquerda / 0.25), 
                    (int)Math.Round(margemDireita / 0.25),
                    (int)Math.Round(margemTopo / 0.25),
                    (int)Math.Round(margemInferior / 0.25)
                    );

                SetReportViewerProperties(v);

                // The changed settings are written back before RefreshReport so the new render
                // uses them.
                v.SetPageSettings(ps);

                v.RefreshReport();
                v.Refresh();
            }
        }

        /// <summary>
        /// método para definir os parâmetros dos relatorios
        /// </summary>
        private static void SetReportViewerProperties(Microsoft.Reporting.WinForms.ReportViewer v)
        {
            // The viewer uses print layout at a fixed 100% zoom. Of the toolbar buttons only
            // Refresh stays visible, so printing and export are not offered from the toolbar.
            v.SetDisplayMode(Microsoft.Reporting.WinForms.DisplayMode.PrintLayout);
            v.ZoomMode = ZoomMode.Percent;
            v.ZoomPercent = 100;
            v.ShowBackButton = false;
            v.ShowContextMenu = false;
            v.ShowCredentialPrompts = false;
            v.ShowDocumentMapButton = false;
            v.ShowExportButton = false;
            v.ShowFindControls = false;
            v.ShowParameterPrompts = false;
            v.ShowPrintButton = false;
            v.ShowPromptAreaButton = false;
            v.ShowRefreshButton = true;
            v.ShowStopButton = false;
        }
    }
}
