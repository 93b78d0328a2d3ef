/*
 * Tests the Viewer helper. Show with margins sets print layout, 100% zoom and a toolbar with only
 * the refresh button, then displays the generated fields. Close disposes the viewer and does
 * nothing when the viewer is already disposed or null. Both test classes use shared singletons, so
 * parallel runs are disabled for the whole assembly.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class ViewerTests
    {
        [Fact]
        public void ShowComMargensDefineAsMargensExibeOLeiauteDeImpressaoEMostraAsLinhas()
        {
            using (ReportViewer viewer = new ReportViewer())
            {
                // The anonymous object's properties become fields. The nested array is flattened
                // into indexed names, such as "Cilindros[0].Serie".
                RelatorioPadrao.Gerar(viewer.LocalReport, "Teste", new { Placa = "ABC1D23", Cilindros = new[] { new { Serie = "S1" } } });

                // The margins 10,10,20,20 map to Left, Right, Top, Bottom. Each is expected to be
                // multiplied by four in the output line below.
                Viewer.Show(viewer, 10, 10, 20, 20);

                Assert.Equal(DisplayMode.PrintLayout, viewer.DisplayMode);
                Assert.Equal(ZoomMode.Percent, viewer.ZoomMode);
                Assert.Equal(100, viewer.ZoomPercent);
                Assert.True(viewer.ShowRefreshButton);
                Assert.False(viewer.ShowPrintButton || viewer.ShowExportButton || viewer.ShowBackButton || viewer.ShowFindControls);
                string texto = viewer.Controls[0].Text;
                Assert.Contains("Titulo: Teste", texto);
                Assert.Contains("Left=40 Right=40 Top=80 Bottom=80", texto);
                Assert.Contains("Campo: Placa | Valor: ABC1D23", texto);
                Assert.Contains("Campo: Cilindros[0].Serie | Valor: S1", texto);
            }
        }

        [Fact]
        public void CloseDescartaOViewerEIgnoraUmJaDescartadoOuNulo()
        {
            ReportViewer viewer = new ReportViewer();
            RelatorioPadrao.Gerar(viewer.LocalReport, "Teste", new { Placa = "ABC1D23" });

            Viewer.Close(viewer);

            Assert.True(viewer.IsDisposed);
            // Rendering after Close is expected to throw LocalProcessingException, which shows the
            // report was really released.
            Assert.Throws<LocalProcessingException>(() => viewer.LocalReport.Render("PDF"));
            // Calling Close a second time and calling it with null must not throw.
            Viewer.Close(viewer);
            Viewer.Close(null);
        }
    }
}
