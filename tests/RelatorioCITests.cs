/*
 * Checks the RI/RNC report. RelatorioCI fills the viewer in its constructor, so Gerar only needs
 * to build it and render the text. The test constructor resets the Orgao and Parametro singletons
 * before every test, because several tests change parameters such as the weight unit or the CI
 * numbering, and those values would otherwise carry over into the next test. Inspecao builds a
 * fixed inspection dated 10/12/2026 with CSV 123456789, digit 1 and year 2026, and most expected
 * strings are derived from these values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatorioCITests
    {
        public RelatorioCITests()
        {
            // The pt-BR culture supplies the decimal comma in 1,25 and 1,5t and the thousands dot
            // in 1.500kg.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
            Orgao.Instancia.Municipio = new Municipio { Nome = "Salvador", UF = new UF { Sigla = "BA" } };
            Orgao.Instancia.NumeroOIASV = 7;
            Parametro p = Parametro.Instancia;
            p.UsarNumeracaoUnicaCI = true;
            p.IncluirDataNumeroCI = false;
            p.PrefixoNumeroCI = p.SufixoNumeroCI = p.DeclaracaoRecebimentoRNCCI = null;
            p.UnidadeToneladaCI = false;
            p.ExibirNDPBTCMTLotacaoTara = false;
            p.SuprimirFotoCINaoConforme = false;
        }

        /// <summary>
        /// NumeroCI, NumeroCIConforme and NumeroCINaoConforme hold different values (42, 10, 20),
        /// so the assertions reveal which one a numbering mode picked.
        /// </summary>
        private static InspecaoCI Inspecao(bool conforme)
        {
            return new InspecaoCI
            {
                Conforme = conforme,
                NumeroCI = 42,
                NumeroCIConforme = 10,
                NumeroCINaoConforme = 20,
                NumeroCSV = 123456789,
                DigitoVerificadorCSV = 1,
                AnoCSV = 2026,
                DataInspecao = new DateTime(2026, 12, 10),
                DataEmissao = new DateTime(2026, 12, 10),
                Proprietario = "Maria Souza",
                CPF = "52998224725",
                Veiculo = new InspecaoVeiculo { Placa = new Placa { Valor = "ABC1D23" }, Chassi = "9BWZZZ377VT004251", CapacidadeCarga = 1.5m, PBT = 3.5m }
            };
        }

        private static string Gerar(InspecaoCI inspecao)
        {
            using (ReportViewer viewer = new ReportViewer())
            {
                // No method call is needed, because constructing RelatorioCI already fills the
                // viewer.
                new RelatorioCI(inspecao, viewer);
                return Encoding.UTF8.GetString(viewer.LocalReport.Render("PDF"));
            }
        }

        [Fact]
        public void InspecaoConformeDaORIComARecepcaoDoCIDoCSVEDoSeloGNV()
        {
            InspecaoCI inspecao = Inspecao(true);
            inspecao.EGNV = true;
            inspecao.GNV = new InspecaoVeiculoGNV { NumeroSelo = "S-9" };
            inspecao.GNV.Cilindros.Add(new InspecaoVeiculoCilindroGNV { NumeroSerie = "C1", Fabricacao = new DateTime(2020, 1, 1), ProximaRequalificacao = new DateTime(2027, 6, 1) });
            inspecao.Opacidade = new InspecaoOpacidade { Media = 1.25m };
            inspecao.Fotos.Add(new InspecaoFoto { TipoFoto = new Entidade { Nome = "Dianteira" }, Foto = new byte[] { 1 } });
            // The flag is turned on here, yet this conforming inspection keeps its front photo, as
            // the False asserted below shows.
            Parametro.Instancia.SuprimirFotoCINaoConforme = true;

            string texto = Gerar(inspecao);

            Assert.Contains("Titulo: Relatório de Inspeção", texto);
            Assert.Contains("Campo: PropriedadesDocumento.TipoDocumento | Valor: RELATÓRIO DE INSPEÇÃO - RI", texto);
            // The CSV is the number, a two-digit check digit and the year, so 123456789, 1 and
            // 2026 give 123456789-01/2026. The GNV seal number is included here because EGNV is
            // set.
            Assert.Contains("Declaro o recebimento do RI n° 42, CSV nº 123456789-01/2026, Selo GNV: S-9, referente", texto);
            // From the inspection on 10/12/2026 to the requalification on 01/06/2027 the report
            // counts 6 months.
            Assert.Contains("Campo: GNV.Cilindros[0].MesesFaltantes | Valor: 6", texto);
            Assert.Contains("Cilindro C1: próxima requalificação em 06/2027 (6 meses).", texto);
            Assert.Contains("Campo: Opacidade.Media | Valor: 1,25", texto);
            Assert.Contains("Campo: PropriedadesDocumento.SuprimirLinhaInspecao | Valor: True", texto);
            Assert.Contains("Campo: PropriedadesDocumento.SuprimirFotoDianteira | Valor: False", texto);
            // A conforming inspection lists no non-conformities.
            Assert.DoesNotContain("Inconformidades[0]", texto);
        }

        [Fact]
        public void InspecaoNaoConformeDaORNCComAsNaoConformidadesEADeclaracaoDosParametros()
        {
            GrupoTeste grupo = new GrupoTeste { Codigo = 3, Nome = "Freios" };
            ItemTeste item = new ItemTeste { Codigo = 31, Nome = "Freio de serviço", Grupo = grupo };
            InspecaoCI inspecao = Inspecao(false);
            inspecao.Todos = new List<InspecaoTeste>
            {
                new InspecaoTeste { Teste = new Teste { Codigo = 311, Defeito = "Pedal baixo", Item = item }, Resultado = ResultadoTeste.Reprovado, Observacao = "curso longo" },
                new InspecaoTeste { Teste = new Teste { Codigo = 312, Defeito = "Vazamento", Item = item }, Resultado = ResultadoTeste.Reprovado }
            };
            Parametro.Instancia.DeclaracaoRecebimentoRNCCI = "Recebi o RNC #numeroCI# (CSV #numeroCSV#).";

            string texto = Gerar(inspecao);

            Assert.Contains("Valor: RELATÓRIO DE NÃO CONFORMIDADE(S) - RNC", texto);
            // Each failed test carries the names of its group and its item, in that order of
            // nesting.
            Assert.Contains("Campo: Inconformidades[0].GrupoDescricao | Valor: Freios", texto);
            Assert.Contains("Campo: Inconformidades[0].GrupoItemDescricao | Valor: Freio de serviço", texto);
            // An observation is appended after ". Obs.: ". Without one, the defect text stands
            // alone.
            Assert.Contains("Campo: Inconformidades[0].TesteDescricao | Valor: Pedal baixo. Obs.: curso longo", texto);
            Assert.Contains("Campo: Inconformidades[1].TesteDescricao | Valor: Vazamento" + Environment.NewLine, texto);
            Assert.DoesNotContain("Inconformidades[2]", texto);
            // The template's #numeroCI# and #numeroCSV# placeholders are replaced by the CI number
            // and the formatted CSV.
            Assert.Contains("Campo: Inspecao.DeclaracaoRecebimento | Valor: Recebi o RNC 42 (CSV 123456789-01/2026).", texto);
        }

        [Fact]
        public void ExportarGravaOPDFNaPastaComOTipoONumeroEAPlaca()
        {
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                using (ReportViewer viewer = new ReportViewer())
                {
                    InspecaoCI conforme = Inspecao(true);
                    new RelatorioCI(conforme, viewer);
                    // Exportar writes into the given folder, and the file name joins the document
                    // type, the CI number and the plate.
                    RelatorioCI.Exportar(conforme, viewer, pasta);
                    InspecaoCI naoConforme = Inspecao(false);
                    // Without a plate, the chassis number takes its place in the file name, and
                    // the non-conforming document type adds " - RNC".
                    naoConforme.Veiculo.Placa = null;
                    RelatorioCI.Exportar(naoConforme, viewer, pasta);
                }

                string arquivo = Path.Combine(pasta, "Relatório de Inspeção-42-ABC1D23.pdf");
                Assert.Contains("Valor: RELATÓRIO DE INSPEÇÃO - RI", File.ReadAllText(arquivo, Encoding.UTF8));
                Assert.True(File.Exists(Path.Combine(pasta, "Relatório de Inspeção - RNC-42-9BWZZZ377VT004251.pdf")));
                // There are exactly two files because each Exportar call writes one.
                Assert.Equal(2, Directory.GetFiles(pasta).Length);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void NumeroCISegueANumeracaoEspecialUnicaOuPorResultadoDataPrefixoESufixo()
        {
            Parametro p = Parametro.Instancia;
            InspecaoCI especial = Inspecao(true);
            especial.NumeracaoEspecial = "ESP-1";
            p.PrefixoNumeroCI = "BA-";
            // The special number takes precedence over the prefix and the other numbering settings
            // and is printed alone.
            Assert.Contains("Campo: Inspecao.NumeroCI | Valor: ESP-1" + Environment.NewLine, Gerar(especial));

            p.UsarNumeracaoUnicaCI = false;
            p.IncluirDataNumeroCI = true;
            p.SufixoNumeroCI = "/SV";
            // Without single numbering, the number per result is used. The output is the prefix,
            // then the inspection date as yyyyMMdd, then that number padded to five digits, then
            // the suffix: 10 for a conforming inspection, 20 for a non-conforming one.
            Assert.Contains("Campo: Inspecao.NumeroCI | Valor: BA-20261210/00010/SV", Gerar(Inspecao(true)));
            Assert.Contains("Campo: Inspecao.NumeroCI | Valor: BA-20261210/00020/SV", Gerar(Inspecao(false)));
        }

        [Fact]
        public void NumeroCSVNovoDe15CaracteresOuAntigoComDigitoEAno()
        {
            InspecaoCI novo = Inspecao(true);
            // A 15-character new CSV is split 9+2+4 into number, digit and year.
            novo.NumeroCSVNovo = "123456789012026";
            Assert.Contains("Campo: Inspecao.NumeroCSV | Valor: 123456789-01/2026", Gerar(novo));

            novo.NumeroCSVNovo = "ABC-77";
            // A new CSV of any other length is printed as given.
            Assert.Contains("Campo: Inspecao.NumeroCSV | Valor: ABC-77", Gerar(novo));

            InspecaoCI antigo = Inspecao(true);
            antigo.NumeroCSV = 55;
            antigo.DigitoVerificadorCSV = 7;
            antigo.AnoCSV = null;
            // The old form pads the number to nine digits and the digit to two. With no year, the
            // "/year" part is left out.
            Assert.Contains("Campo: Inspecao.NumeroCSV | Valor: 000000055-07" + Environment.NewLine, Gerar(antigo));
        }

        [Fact]
        public void PesosEmToneladasOuQuilosComNDENA()
        {
            string quilos = Gerar(Inspecao(true));
            // Weights are in kilograms by default, so 1.5 gives 1.500kg. A missing tare shows ND,
            // a missing CMT shows NA, and no passenger capacity shows 0P.
            Assert.Contains("Campo: DadosAtuaisVeiculo.CapacidadeCarga | Valor: 1.500kg", quilos);
            Assert.Contains("Campo: DadosAtuaisVeiculo.Tara | Valor: ND", quilos);
            Assert.Contains("Campo: DadosAtuaisVeiculo.CMT | Valor: NA", quilos);
            Assert.Contains("Campo: DadosAtuaisVeiculo.CapacidadePassageiros | Valor: 0P", quilos);

            Parametro.Instancia.UnidadeToneladaCI = true;
            Parametro.Instancia.ExibirNDPBTCMTLotacaoTara = true;
            InspecaoCI caminhao = Inspecao(true);
            caminhao.Veiculo.Tipo = new TipoVeiculo { Codigo = 11, Nome = "Caminhão" };
            string toneladas = Gerar(caminhao);
            // In tonnes, 1.5 prints 1,5t. With ExibirNDPBTCMTLotacaoTara on, this truck's missing
            // CMT shows ND and its passenger capacity shows NA.
            Assert.Contains("Campo: DadosAtuaisVeiculo.CapacidadeCarga | Valor: 1,5t", toneladas);
            Assert.Contains("Campo: DadosAtuaisVeiculo.PBT | Valor: 3,5t", toneladas);
            Assert.Contains("Campo: DadosAtuaisVeiculo.CMT | Valor: ND", toneladas);
            Assert.Contains("Campo: DadosAtuaisVeiculo.CapacidadePassageiros | Valor: NA", toneladas);
        }
    }
}
