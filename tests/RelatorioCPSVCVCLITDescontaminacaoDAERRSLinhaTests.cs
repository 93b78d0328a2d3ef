/*
 * Checks the report builders against fixed inspection data, using text searches on their output.
 * Each test first fills the shared Orgao.Instancia singleton through Organismo, because every
 * report reads the organism's data from it and earlier tests leave values behind. Output that is
 * written to HTML is read back by Html, and output rendered through a LocalReport is read back by
 * Texto. Both are rewritten into "Campo: X | Valor: Y" lines, so Contem can assert exact field
 * values the same way for every report. Dates and decimals depend on the pt-BR culture that the
 * constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatorioCPSVCVCLITDescontaminacaoDAERRSLinhaTests
    {
        private static readonly UF Bahia = new UF { Sigla = "BA" };

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. It sets both
        /// cultures to pt-BR, which gives day/month/year dates and comma decimals such as "1,5" and
        /// "2,5" in the assertions.
        /// </summary>
        public RelatorioCPSVCVCLITDescontaminacaoDAERRSLinhaTests()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Fills every field of the singleton that the tests assert on, so no value depends on
        /// which test ran before. Called without an argument, NumeroOIAIV is null, and the header
        /// then shows only "OIA-SV: 0012". Passing 7 adds "OIA-IV: 0007".
        /// </summary>
        private static void Organismo(int? numeroOIAIV = null)
        {
            Orgao o = Orgao.Instancia;
            o.NomeFantasia = "ITL Centro";
            o.RazaoSocial = "ITL Centro Ltda";
            o.CNPJ = "11222333000181";
            o.Endereco = "Rua A, 10";
            o.CEP = "40000000";
            o.Telefone = "7133334444";
            o.Fax = "7133335555";
            o.Email = "itl@exemplo.com.br";
            o.Municipio = new Municipio { Nome = "Salvador", UF = Bahia };
            o.DataValidade = new DateTime(2027, 6, 30);
            o.NumeroOIASV = 12;
            o.NumeroOIAIV = numeroOIAIV;
            o.NumeroDescontaminador = 345;
        }

        /// <summary>
        /// Each call returns a new vehicle, so one report cannot see changes another test made to a
        /// shared instance.
        /// </summary>
        private static InspecaoVeiculo Veiculo()
        {
            return new InspecaoVeiculo { Placa = new Placa { Valor = "ABC1D23" }, Chassi = "9BWZZZ377VT004251", Tipo = new TipoVeiculo { Nome = "Ônibus" },
                Marca = new Entidade { Nome = "VW/Comil" }, AnoFabricacao = 2020, PBT = 16.5m, NumeroEixos = 3 };
        }

        /// <summary>Grupo 3 "Freios": o item 2 "Pedal" reprovado em dois testes e o item 4 "Luzes" aprovado.</summary>
        private static List<InspecaoTeste> Testes()
        {
            // Group code 3 and item codes 2 and 4 build the test codes the reports print: "3.2"
            // for the first Pedal test and "3.4" for Luzes.
            GrupoTeste freios = new GrupoTeste { Codigo = 3, Nome = "Freios" };
            ItemTeste pedal = new ItemTeste { Codigo = 2, Nome = "Pedal", Grupo = freios };
            ItemTeste luzes = new ItemTeste { Codigo = 4, Nome = "Luzes", Grupo = freios };
            return new List<InspecaoTeste>
            {
                new InspecaoTeste { Teste = new Teste { Codigo = 1, Descricao = "Folga do pedal", Defeito = "Folga excessiva", Item = pedal }, Resultado = ResultadoTeste.Reprovado },
                new InspecaoTeste { Teste = new Teste { Codigo = 2, Descricao = "Curso do pedal", Defeito = "Curso longo", Item = pedal }, Resultado = ResultadoTeste.NaoConforme },
                new InspecaoTeste { Teste = new Teste { Codigo = 1, Descricao = "Farol", Defeito = "Queimado", Item = luzes }, Resultado = ResultadoTeste.Aprovado }
            };
        }

        /// <summary>
        /// Decodes HTML entities first so accented text matches the literals. It then turns each
        /// "&lt;tr&gt;&lt;th&gt;X&lt;/th&gt;&lt;td&gt;Y&lt;/td&gt;&lt;/tr&gt;" row into "Campo: X |
        /// Valor: Y", the format Contem expects. The line break after each row is kept, and Contem
        /// relies on it. The file is deleted once read so the temp folder does not fill up.
        /// </summary>
        private static string Html(string caminho)
        {
            string html = WebUtility.HtmlDecode(File.ReadAllText(caminho)).Replace("<tr><th>", "Campo: ").Replace("</th><td>", " | Valor: ").Replace("</td></tr>", "");
            File.Delete(caminho);
            return html;
        }

        private static string Texto(LocalReport relatorio)
        {
            // Decodes the rendered bytes as UTF-8 so the assertions can search the result as plain
            // text.
            return Encoding.UTF8.GetString(relatorio.Render("PDF"));
        }

        /// <summary>
        /// Cada linha "Campo | Valor" está no texto, com esse valor inteiro.
        /// </summary>
        private static void Contem(string texto, params string[] linhas)
        {
            // The trailing "\n" makes each check match the whole value. For example,
            // "ItensTeste[1].CodigoTeste | " matches only an empty value and not "3.4". Windows
            // line ends are normalised first, so both kinds of output compare the same way.
            foreach (string linha in linhas)
                Assert.Contains("Campo: " + linha.Replace(" | ", " | Valor: ") + "\n", texto.Replace("\r\n", "\n"));
        }

        [Fact]
        public void CpsvNaoConformeEscreveOsTestesPorGrupoEOVeiculoOriginalEmBranco()
        {
            Organismo();
            // With Conforme false, the title is expected to become "Relatório de Não
            // Conformidade". VeiculoOriginal is left unset, so TipoVeiculoOriginal is expected to
            // be empty.
            InspecaoCPSV cpsv = new InspecaoCPSV { Conforme = false, Veiculo = Veiculo(), Proprietario = "João Lima",
                CPF = "52998224725", Cidade = new Municipio { Nome = "Feira de Santana", UF = Bahia }, Comprimento = 12.5m, Todos = Testes() };

            string html = Html(new RelatorioCPSV(cpsv, Path.GetTempPath()).CpsvHtmlPath);

            // The Luzes test is Aprovado, but it still appears as ItensTeste[2] under the Freios
            // group. The rows list every test of the group in order, and the city is expected in
            // upper case.
            Contem(html,
                "Certificado.TituloDocumento | Relatório de Não Conformidade", "Organismo.DataValidadePortaria | 30/06/2027",
                "Proprietario.CPF_CNPJ | 529.982.247-25", "Proprietario.Cidade | FEIRA DE SANTANA", "Veiculo.NumeroEixos | 3",
                "Veiculo.TipoVeiculoOriginal | ", "ItensReprovados[0].NomeGrupo | Freios", "ItensReprovados[0].ItensTeste[1].Defeito | Curso longo",
                "ItensReprovados[0].ItensTeste[2].CodigoTeste | 3.4");
        }

        [Fact]
        public void CvcConformeMostraONumeroDoItemSoNoSeuPrimeiroTeste()
        {
            Organismo();
            // Passing VeiculoOriginal is what fills MarcaModeloOriginal. The three tests show the
            // item number only on an item's first test: "3.2", then empty for the second Pedal
            // test, then "3.4".
            InspecaoCVC cvc = new InspecaoCVC { Conforme = true, Veiculo = Veiculo(), VeiculoOriginal = Veiculo(), Todos = Testes() };

            string html = Html(new RelatorioCVC(cvc, Path.GetTempPath()).CVCHtml);

            Contem(html,
                "Certificado.TituloDocumento | CERTIFICADO DE VERIFICAÇÃO DE CARACTERÍSTICAS", "Veiculo.MarcaModeloOriginal | VW/Comil",
                "ItensReprovados[0].ItensTeste[0].CodigoTeste | 3.2", "ItensReprovados[0].ItensTeste[1].CodigoTeste | ",
                "ItensReprovados[0].ItensTeste[2].CodigoTeste | 3.4");
        }

        [Fact]
        public void CpsvConformeECvcNaoConformeTrocamOTitulo()
        {
            Organismo();
            // Inspections with hardly any data still render, which shows the title depends only on
            // Conforme and the report type.
            string cpsv = Html(new RelatorioCPSV(new InspecaoCPSV { Conforme = true }, Path.GetTempPath()).CpsvHtmlPath);
            string cvc = Html(new RelatorioCVC(new InspecaoCVC { Conforme = false, Veiculo = Veiculo() }, Path.GetTempPath()).CVCHtml);

            Contem(cpsv, "Certificado.TituloDocumento | Certificado Periódico de Segurança Veicular");
            Contem(cvc, "Certificado.TituloDocumento | RELATÓRIO DE NÃO CONFORMIDADE DE VERIFICAÇÃO DE CARACTERÍSTICAS");
        }

        [Fact]
        public void LitMostraCadaItemEAsNaoConformidades()
        {
            Organismo();
            List<InspecaoTeste> todos = Testes();
            // A second group (code 5) gives the LIT a third block of non-conformities, checked as
            // Inconformidades[2].
            ItemTeste volante = new ItemTeste { Codigo = 2, Nome = "Volante", Grupo = new GrupoTeste { Codigo = 5, Nome = "Direção" } };
            todos.Add(new InspecaoTeste { Teste = new Teste { Codigo = 1, Descricao = "Folga do volante", Item = volante }, Resultado = ResultadoTeste.Reprovado });
            InspecaoLIT lit = new InspecaoLIT { NumeroLIT = "15", Veiculo = Veiculo(), Todos = todos, Modalidade = new Entidade { Codigo = 9 } };

            using (ReportViewer viewer = new ReportViewer())
            {
                Assert.Equal("15", new RelatorioLIT(lit, viewer).NumeroLIT);
                Assert.Equal("16", new RelatorioLIT(new InspecaoLIT { NumeroLIT = "16", Veiculo = Veiculo(), Todos = null }, null).NumeroLIT);

                string texto = Texto(viewer.LocalReport);
                Assert.Contains("Titulo: Laudo de Inspeção Técnica", texto);
                // Results are grouped per item. Pedal has two tests (index 0), Luzes one (index 1)
                // and Volante one (index 2). NaoConforme is expected as "NC" and Aprovado as "C",
                // and modality code 9 as "Taxi".
                Contem(texto,
                    "NumeroLaudo | 15", "TipoModalidade | Taxi", "ItensInspecionados[0].ResultadoIten | Reprovado",
                    "ItensInspecionados[1].ResultadoIten | Aprovado", "Inconformidades[0].Itens[1].NomeItem | Curso do pedal",
                    "Inconformidades[0].Itens[1].Resultado | NC", "Inconformidades[1].Itens[0].NomeItem | Farol", "Inconformidades[1].Itens[0].Resultado | C",
                    "Inconformidades[2].Itens[0].NomeItem | Folga do volante");
            }
        }

        [Fact]
        public void LitSemNumeroTomaOProximoDosParametros()
        {
            Organismo();
            // Parametro.Instancia is shared too, so the counter is set here so the expected
            // numbers do not depend on other tests.
            Parametro.Instancia.UltimoNumeroLIT = 41;

            RelatorioLIT semNumero = new RelatorioLIT(new InspecaoLIT { Veiculo = Veiculo() }, null);
            RelatorioLIT numeroZero = new RelatorioLIT(new InspecaoLIT { NumeroLIT = "0", Veiculo = Veiculo() }, null);

            // Both the missing number and "0" are treated as "no number". The first takes 41 + 1 =
            // 42 and the second 43, and the stored counter advances to 43.
            Assert.Equal("42", semNumero.NumeroLIT);
            Assert.Equal("43", numeroZero.NumeroLIT);
            Assert.Equal(43, Parametro.Instancia.UltimoNumeroLIT);
        }

        [Fact]
        public void DescontaminacaoMostraFinalidadesProcessosInstrumentosELacre()
        {
            Organismo();
            InspecaoDescontaminacao inspecao = new InspecaoDescontaminacao { NumeroDescontaminacao = "77", UF = Bahia, CPF = "52998224725",
                FinalidadeVerificacaoMetrologica = true, ProcessoVentilacaoForcada = true,
                DescricaoExplosimetro = "Explosímetro X", DataCalibracaoExplosimetro = new DateTime(2026, 1, 2), NumeroLacre = "L-9" };

            using (LocalReport relatorio = new LocalReport())
            {
                // The constructor fills the LocalReport it is given, so the object it returns is
                // not kept.
                new RelatorioDescontaminacao(relatorio, inspecao);

                string texto = Texto(relatorio);
                Assert.Contains("Titulo: Certificado de Descontaminação", texto);
                // The registration number comes from NumeroDescontaminador (345) set in Organismo.
                // Giving a NumeroLacre makes the seal row read "SIM".
                Contem(texto,
                    "Empresa.NumeroRegistro | Nº do Reg. 345", "Inspecao.Finalidades[0].NomeFinalidade | Verificação Metrológica",
                    "Inspecao.Processos[0].NomeProcesso | Ventilação Forçada", "Inspecao.DadosExplosimetro[0].DataCalibracao | 02/01/2026",
                    "Inspecao.Lacres[0].Contem | SIM");
            }
        }

        [Fact]
        public void DescontaminacaoPoeCadaCompartimentoNaSuaColuna()
        {
            Organismo();
            InspecaoDescontaminacao inspecao = new InspecaoDescontaminacao { UF = Bahia };
            // Compartment i gets volume i + 0.5, ONU "120" + i and time 10 × i, so each column's
            // values can be told apart.
            for (int i = 1; i <= 6; i++)
                inspecao.Compartimentos.Add(new Compartimento { Volume = i + 0.5m, UltimoProdutoPerigoso = "Produto " + i, ONU = "120" + i, ClasseRisco = "3", Tempo = 10 * i });

            using (LocalReport relatorio = new LocalReport())
            {
                new RelatorioDescontaminacao(relatorio, inspecao);

                string texto = Texto(relatorio);
                // The table is transposed: each row is one attribute and each CompartimentoN
                // column is one compartment. Row 0 for compartment 1 is 1 + 0.5 = "1,5". Row 2 for
                // compartment 3 is ONU "1203", and row 4 for compartment 5 is 10 × 5 = "50". No
                // NumeroLacre gives "NÃO".
                Contem(texto,
                    "Inspecao.Compartimentos[0].Item | Volume(m³)", "Inspecao.Compartimentos[0].Compartimento1 | 1,5",
                    "Inspecao.Compartimentos[1].Compartimento6 | Produto 6", "Inspecao.Compartimentos[2].Compartimento3 | 1203",
                    "Inspecao.Compartimentos[4].Compartimento5 | 50", "Inspecao.Lacres[0].Contem | NÃO");
            }
        }

        [Fact]
        public void LaudoDAERRSNumeraOLaudoComDigitoEAno()
        {
            Organismo();
            GrupoTeste grupo = new GrupoTeste { Codigo = 1, Nome = "Geral" };
            ItemTeste item = new ItemTeste { Codigo = 5, Nome = "Pneus" };
            item.Testes.Add(new Teste { Codigo = 7, Descricao = "Sulco" });
            grupo.Itens.Add(item);
            InspecaoLaudoDAERRS laudo = new InspecaoLaudoDAERRS { NumeroLaudo = 123, DigitoVerificador = 45, DataEmissao = new DateTime(2026, 3, 4),
                Veiculo = Veiculo(), Responsavel = new Usuario { Nome = "Ana Lima", CREA = "RS-123" }, CNPJ = "11222333000181", GruposTestes = new List<GrupoTeste> { grupo } };
            laudo.Caracteristicas.Add(new InspecaoVeiculoCaracteristica { Codigo = 1, Caracteristica = "Rampa", Detalhe = "Elevatória" });

            using (ReportViewer viewer = new ReportViewer())
            {
                new RelatorioLaudoDAERRS(laudo, viewer);

                string texto = Texto(viewer.LocalReport);
                // The laudo number is expected as the zero-padded nine-digit number 123, a dash
                // and the two-digit verifier 45, then " / " and the year. CEP 40000000 is expected
                // as "40000-000". A characteristic is expected as "code) name: detail;".
                Contem(texto,
                    "Organismo.ComplementoEnderecoOrganismo | 40000-000 - Salvador - BA", "Inspecao.NumeroCertificado | 000000123-45 / 2026",
                    "Inspecao.NomeEngenheiro | Ana Lima", "VeiculoCaracteristicas[0].Descricao | 1) Rampa: Elevatória;",
                    "InspecaoTeste[0].NomeTeste | Sulco");

                // The same viewer is rebuilt after the groups are cleared. The check below
                // confirms no test rows from the first render remain.
                laudo.GruposTestes.Clear();
                new RelatorioLaudoDAERRS(laudo, viewer);
                Assert.DoesNotContain("InspecaoTeste[0]", Texto(viewer.LocalReport));
            }
        }

        [Fact]
        public void LinhaInspecaoMostraOCabecalhoEAsMedicoesPorEixo()
        {
            // Passing 7 sets NumeroOIAIV, so the identification line shows both organism numbers,
            // each padded to four digits.
            Organismo(7);
            RelatorioLinha linha = new RelatorioLinha { Resultado = false, Placa = "ABC1D23", AlinhamentoEixo2 = 2.5m, AlinhamentoEixoUnidade = "m/km", AlinhamentoEixoLimite = "7",
                FSEficienciaRodaEixoDir3 = 61m, SDesequilibrioEixo1 = 12m, SDesequilibrioEixoUnidade = "%" };

            using (LocalReport relatorio = new LocalReport())
            {
                new RelatorioLinhaInspecao(relatorio, linha);

                string texto = Texto(relatorio);
                // Resultado false is expected as "Reprovado". The CNPJ, CEP and phone are expected
                // in their punctuated forms, and 2.5 prints as "2,5" under pt-BR.
                Contem(texto,
                    "CNPJEmpresa | CNPJ: 11.222.333/0001-81", "IdentificacaoEmpresa | OIA-SV: 0012 OIA-IV: 0007",
                    "EnderecoEmpresa | Rua A, 10 Salvador-BA CEP: 40000-000", "ContatoEmpresa | Email: itl@exemplo.com.br Fone: (71) 3333-4444",
                    "Resultado | Reprovado", "Alinhamento.AlinhamentoEixo2 | 2,5", "FreioServico.EficienciaRodaEixoDir3 | 61",
                    "Suspensao.DesequilibrioEixoUnidade | %");
            }
        }

        [Fact]
        public void LinhaInspecaoSemOIAIVIdentificaSoOOIASV()
        {
            Organismo();
            using (LocalReport relatorio = new LocalReport())
            {
                // Organismo() without an argument leaves NumeroOIAIV null, so only the OIA-SV part
                // is expected. Resultado true gives "Aprovado".
                new RelatorioLinhaInspecao(relatorio, new RelatorioLinha { Resultado = true });

                string texto = Texto(relatorio);
                Contem(texto, "IdentificacaoEmpresa | OIA-SV: 0012", "Resultado | Aprovado");
            }
        }
    }
}
