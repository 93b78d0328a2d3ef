/*
 * Builds one sample inspection in memory and runs it through the report code. The culture and the
 * shared organ and parameter singletons are set first. A ReportViewer is then filled from the
 * inspection, shown, exported and rendered to PDF. One viewer is created, reused by every report
 * step and disposed when the using block ends.
 */
using System;
using System.Globalization;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Relatorios;

/// <summary>
/// Exemplo: o relatório de inspeção (RI) de uma inspeção, mostrado num ReportViewer e exportado em PDF
/// para a pasta dada na linha de comando.
/// </summary>
internal static class Program
{
    private static void Main(string[] args)
    {
        // Set before any report work so that culture-sensitive formatting done later on this
        // thread follows pt-BR rules, where a value such as 1.5 prints as "1,5".
        Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");

        // Organ data goes into the shared Orgao.Instancia before the report is built, so it is in
        // place when the report code runs.
        Orgao.Instancia.RazaoSocial = "ITL Centro Ltda";
        Orgao.Instancia.CNPJ = "11222333000181";
        Orgao.Instancia.NumeroOIASV = 42;
        Orgao.Instancia.Telefone = "7133334444";
        Orgao.Instancia.Municipio = new Municipio { Nome = "Salvador", UF = new UF { Sigla = "BA" } };
        Parametro.Instancia.UsarNumeracaoUnicaCI = true;
        Parametro.Instancia.UnidadeToneladaCI = true;

        InspecaoCI inspecao = new InspecaoCI
        {
            Conforme = true,
            NumeroCI = 1234,
            NumeroCSVNovo = "123456789012026",
            DataInspecao = DateTime.Today,
            DataEmissao = DateTime.Today,
            DataVencimento = DateTime.Today.AddYears(1),
            Proprietario = "Maria Souza",
            CPF = "52998224725",
            Veiculo = new InspecaoVeiculo
            {
                Placa = new Placa { Valor = "ABC1D23" },
                Chassi = "9BWZZZ377VT004251",
                Marca = new Entidade { Nome = "VW/Gol" },
                AnoFabricacao = 2020,
                AnoModelo = 2021,
                PBT = 1.5m
            }
        };

        using (ReportViewer viewer = new ReportViewer())
        {
            new RelatorioCI(inspecao, viewer);
            Viewer.Show(viewer);
            // With no command-line argument the export goes to ".", the current working directory.
            RelatorioCI.Exportar(inspecao, viewer, args.Length > 0 ? args[0] : ".");
            Console.WriteLine(Encoding.UTF8.GetString(viewer.LocalReport.Render("PDF")));
        }
    }
}
