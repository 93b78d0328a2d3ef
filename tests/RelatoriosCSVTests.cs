/*
 * Checks the CSV-family reports (CSV certificate, ANTT, CITV forms and the HTML CSV) against one
 * base inspection. Inspecao fills any InspecaoCSVBase subclass with the same owner, vehicle,
 * photos and single failed test. CSV and Serpro then add the fields of their own type, and tests
 * change only the fields under test. PreencherOrgao fills part of the shared Orgao.Instancia
 * singleton before each report is built. Rendered reports are read as UTF-8 text and searched for
 * "Campo: X | Valor: Y" lines.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using VistoriaPro.OIC.Negocio.RG;
using VistoriaPro.OIC.Uteis.exception;
using Xunit;

namespace VistoriaPro.OIC.Relatorios.Tests
{
    public class RelatoriosCSVTests
    {
        /// <summary>
        /// Ending an expected "Campo: X | Valor: Y" with this line break pins the whole value. With
        /// nothing after "Valor: ", it asserts the field is empty.
        /// </summary>
        private static readonly string Fim = Environment.NewLine;

        /// <summary>
        /// Runs before each test, because xUnit creates one instance per test. It gives pt-BR
        /// formats such as "23,00" and day/month/year dates.
        /// </summary>
        public RelatoriosCSVTests()
        {
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("pt-BR");
        }

        /// <summary>
        /// Sets only the organism fields these reports are checked on. Other fields of the
        /// singleton keep whatever an earlier test stored.
        /// </summary>
        private static void PreencherOrgao()
        {
            Orgao.Instancia.NomeFantasia = "ITL Centro";
            Orgao.Instancia.RazaoSocial = "ITL Centro Ltda";
            Orgao.Instancia.CNPJ = "11222333000181";
            Orgao.Instancia.Municipio = new Municipio { Nome = "Salvador", UF = new UF { Sigla = "BA" } };
        }

        /// <summary>
        /// Fills an inspection and returns the same object, so callers can wrap an object
        /// initializer in the call. Empty phone, fax and email make the default contacts render as
        /// "N/I".
        /// </summary>
        private static T Inspecao<T>(T inspecao) where T : InspecaoCSVBase
        {
            inspecao.Conforme = true;
            inspecao.DataInspecao = new DateTime(2026, 12, 1, 9, 30, 0);
            inspecao.DataEmissao = new DateTime(2026, 12, 2, 10, 0, 0);
            inspecao.DataVencimento = new DateTime(2027, 12, 2);
            inspecao.CPF = "52998224725";
            inspecao.Municipio = new Municipio { Nome = "Salvador" };
            inspecao.UF = new UF { Sigla = "BA" };
            inspecao.CEP = "40170110";
            inspecao.Telefone = inspecao.Fax = inspecao.Email = "";
            inspecao.Veiculo = new InspecaoVeiculo { Placa = new Placa { Valor = "ABC1D23" }, PBT = 23m };
            inspecao.VeiculoOriginal = new InspecaoVeiculo { UF = new UF { Sigla = "SE" }, Especie = new Entidade { Nome = "CARGA" }, Tipo = new TipoVeiculo { Nome = "CAMINHÃO" }, Cor = new Entidade(), Combustivel = new Combustivel() };
            inspecao.Pesos = new InspecaoPesos { AlturaVeiculo = 3900 };
            inspecao.CITV = new InspecaoCITV { NumeroCITV = 555, TipoEixo = "Simples" };
            // One 2×2 bitmap serves as all three mobile photos. A test nulls one of them to reach
            // ImagemInvalidaException.
            Bitmap foto = new Bitmap(2, 2);
            inspecao.InspecaoMovelCSV = new InspecaoMovelCSV { FotoDianteira = foto, FotoTraseira = foto, FotoPanoramica = foto };
            // The three-byte photo is what the ANTT report is expected to print as "3 bytes".
            inspecao.Fotos.Add(new InspecaoFoto { TipoFoto = new Entidade { Nome = "Dianteira" }, Foto = new byte[] { 1, 2, 3 } });
            // This failed test (group 3, item 31) appears under TestesReprovados only when the
            // inspection is not conforming.
            inspecao.Todos.Add(new InspecaoTeste
            {
                Resultado = ResultadoTeste.Reprovado,
                Teste = new Teste { Codigo = 7, Descricao = "Lanterna", Defeito = "Lanterna queimada", Item = new ItemTeste { Codigo = 31, Nome = "Lanternas", Grupo = new GrupoTeste { Codigo = 3, Nome = "Sinalização" } } }
            });
            return inspecao;
        }

        private static InspecaoCSV CSV()
        {
            // Verifier 5 is expected as "05" in the header and "000000123-05" in the observation,
            // but as "123-5" in the footer.
            InspecaoCSV csv = Inspecao(new InspecaoCSV { NumeroCSV = 123, DigitoVerificador = 5, NumeroAutorizacao = 9, Tipo = TipoCSV.AlteracaoCaracteristicas });
            csv.Escopos.Add(new Escopo { Nome = "Alteração de características" });
            return csv;
        }

        private static InspecaoCSVSerpro Serpro()
        {
            InspecaoCSVSerpro serpro = Inspecao(new InspecaoCSVSerpro { NumeroCSV = "BA2026000123", Tipo = TipoCSV.Sinistrado, InspetorCSV = new Usuario { Nome = "Carla" } });
            // Must come after Inspecao, which sets DataEmissao itself. The ANTT and old CITV tests
            // expect this later time.
            serpro.DataEmissao = new DateTime(2026, 12, 3, 8, 0, 0);
            serpro.Escopos.Add(new EscopoCSV { Nome = "Sinistrado" });
            return serpro;
        }

        private static string Texto(LocalReport relatorio)
        {
            return Encoding.UTF8.GetString(relatorio.Render("PDF"));
        }

        private static string TextoCSV(InspecaoCSV csv, bool segundaVia = false)
        {
            PreencherOrgao();
            LocalReport relatorio = new LocalReport();
            // The last argument controls the "second copy" flag shown as Cabecalho.SegundaVia.
            new RelatorioCSV(csv, relatorio, false, segundaVia);
            return Texto(relatorio);
        }

        [Fact]
        public void CSVConformeTrazOCabecalhoComOVerificadorEOsEscoposAprovados()
        {
            string texto = TextoCSV(CSV(), true);

            Assert.Contains("Campo: Cabecalho.VeiculoUF | Valor: SE", texto);
            Assert.Contains("Campo: Cabecalho.CodVerificador | Valor: 05", texto);
            Assert.Contains("Campo: Cabecalho.SegundaVia | Valor: True", texto);
            Assert.Contains("Campo: Documento.FraseRodape | Valor: CSV Nº. 123-5/2026", texto);
            Assert.Contains("Campo: EscoposAprovados[0].Escopo_Descricao | Valor: Alteração de características", texto);
            Assert.Contains("Campo: TestesReprovados | Valor: " + Fim, texto);
        }

        [Fact]
        public void CSVNaoConformeTrazOsTestesReprovadosEONumeroDoCSVNaObservacao()
        {
            InspecaoCSV csv = CSV();
            csv.Conforme = false;
            csv.NumeroNaoConformidade = 77;
            // Without an original vehicle, its plate is expected to show "N/I".
            csv.VeiculoOriginal = null;

            string texto = TextoCSV(csv);

            Assert.Contains("Campo: Cabecalho | Valor: " + Fim, texto);
            Assert.Contains("Campo: CabecalhoNaoConforme.CodNaoConformidade | Valor: 77", texto);
            // The observation is expected to hold the CITV number 555 on one line and the padded
            // CSV number on the next.
            Assert.Contains("Mercosul: BR555" + Fim + "Número do CSV: 000000123-05", texto);
            Assert.Contains("Campo: EscoposAprovados | Valor: " + Fim, texto);
            Assert.Contains("Campo: TestesReprovados[0].Grupo_Descricao | Valor: Sinalização", texto);
            Assert.Contains("Campo: TestesReprovados[0].GrupoItens_Descricao | Valor: Lanternas", texto);
            Assert.Contains("Campo: TestesReprovados[0].Teste_Descricao | Valor: Lanterna queimada", texto);
            Assert.Contains("Campo: VeiculoDadosOriginais.Placa | Valor: N/I", texto);
        }

        [Fact]
        public void CSVDeSinistradoTrazOSinistroEODeGNVCadaCilindro()
        {
            InspecaoCSV sinistrado = CSV();
            sinistrado.Tipo = TipoCSV.Sinistrado;
            sinistrado.Sinistro = new InspecaoSinistro { Monta = TipoMonta.Media, BOSimilar = "BO-1", UFOrigem = new UF { Sigla = "SP" } };
            InspecaoCSV gnv = CSV();
            gnv.Tipo = TipoCSV.GNVPeriodico;
            // GNV output is still expected without a CSV number.
            gnv.NumeroCSV = null;
            gnv.GNV = new InspecaoVeiculoGNV { MarcaRedutor = "Lovato" };
            gnv.GNV.Cilindros.Add(new InspecaoVeiculoCilindroGNV { Certificado = "C1", NumeroSerie = "NS1", CapacidadeVolumetrica = 60, Fabricacao = new DateTime(2020, 3, 1), ProximaRequalificacao = new DateTime(2030, 3, 1) });

            string textoSinistro = TextoCSV(sinistrado);
            string textoGNV = TextoCSV(gnv);

            Assert.Contains("Campo: DadosEspecificos[0].Conteudo_Coluna1 | Valor: Média monta", textoSinistro);
            Assert.Contains("Campo: DadosEspecificos[0].Conteudo_Coluna1 | Valor: Lovato", textoGNV);
            // Each cylinder is expected to add a block of rows after the reducer rows, starting
            // with a "Cilindro1" header at index 4. Index 5 holds the capacity and index 6 the
            // next requalification as "MAR/2030".
            Assert.Contains("Campo: DadosEspecificos[4].GrupoNome | Valor: Cilindro1", textoGNV);
            Assert.Contains("Campo: DadosEspecificos[5].Conteudo_Coluna2 | Valor: 60", textoGNV);
            Assert.Contains("Campo: DadosEspecificos[6].Conteudo_Coluna2 | Valor: MAR/2030", textoGNV);
            // The 39 months run from the December inspection month set in Inspecao to the March
            // requalification month: three years and three months.
            Assert.Contains("Mercosul: BR555" + Fim + "Cilindro NS1: próxima requalificação em 03/2030 (39 meses).", textoGNV);
            // A plain CSV of type AlteracaoCaracteristicas is expected to have no specific-data
            // rows.
            Assert.Contains("Campo: DadosEspecificos | Valor: " + Fim, TextoCSV(CSV()));
        }

        [Theory]
        [InlineData("52998224725", "", "", "", "", "529.982.247-25", "N/I", "N/I")]
        [InlineData("", "11222333000181", "40170110", "7133334444", "a@b.com", "11.222.333/0001-81", "40.170-110", "7133334444/7133335555/a@b.com")]
        [InlineData("", "123456789012345", null, "", "a@b.com", "123.456.789/0123-45", "N/I", "a@b.com")]
        [InlineData(null, null, "40170110", "7133334444", "a@b.com", "N/I", "40.170-110", "7133334444/7133335555/a@b.com")]
        public void CSVFormataODocumentoOCEPEOsContatosDoProprietario(string cpf, string cnpj, string cep, string telefone, string email, string documento, string cepFormatado, string contatos)
        {
            // The four cases: CPF only gives a formatted CPF and "N/I" for CEP and contacts. A
            // 14-digit CNPJ gives a formatted CNPJ, a "40.170-110" CEP and "phone/fax/email". The
            // 15-digit value is still punctuated, and a null CEP with an empty phone leaves only
            // the email. Null CPF and CNPJ give "N/I".
            InspecaoCSV csv = CSV();
            csv.CPF = cpf;
            csv.CNPJ = cnpj;
            csv.CEP = cep;
            csv.Telefone = telefone;
            // The fax follows the phone, empty or not, so the joined contacts either include both
            // numbers or neither.
            csv.Fax = telefone == "" ? "" : "7133335555";
            csv.Email = email;

            string texto = TextoCSV(csv);

            Assert.Contains("Campo: Proprietario.Cpf_Cnpj | Valor: " + documento + Fim, texto);
            Assert.Contains("Campo: Proprietario.CEP | Valor: " + cepFormatado + Fim, texto);
            Assert.Contains("Campo: Proprietario.Telefone | Valor: " + contatos + Fim, texto);
        }

        [Fact]
        public void ANTTDoCSVTrazONumeroComVerificadorADeclaracaoAsFotosEOsTestesDosNoveGrupos()
        {
            PreencherOrgao();
            // The declaration is read from the shared Parametro singleton, so it is set before the
            // report is built.
            Parametro.Instancia.DeclaracaoCSVANTT = "Declaro que o veículo atende à ANTT.";
            LocalReport relatorio = new LocalReport();
            InspecaoCSV csv = CSV();
            csv.DigitoVerificador = 45;

            new RelatorioANTT(csv, relatorio);

            string texto = Texto(relatorio);
            Assert.Contains("Campo: Numero | Valor: 000000123-45", texto);
            Assert.Contains("Campo: Cnpj_Cpf | Valor: 529.982.247-25", texto);
            Assert.Contains("Campo: OBS | Valor: Declaro que o veículo atende à ANTT.", texto);
            Assert.Contains("Campo: ImagemDianteira | Valor: 3 bytes", texto);
            // The ANTT test list is expected to span nine groups with 62 rows (indexes 0 to 61),
            // the last belonging to "GRUPO 9".
            Assert.Contains("Campo: Testes[61].GrupoNome | Valor: GRUPO 9", texto);
            Assert.DoesNotContain("Testes[62]", texto);
        }

        [Fact]
        public void ANTTDoSerproTrazOSeuNumeroEOsSeusResponsaveis()
        {
            PreencherOrgao();
            LocalReport relatorio = new LocalReport();

            new RelatorioANTT(Serpro(), relatorio);

            string texto = Texto(relatorio);
            Assert.Contains("Campo: Numero | Valor: BA2026000123", texto);
            Assert.Contains("Campo: DataEmissao | Valor: 03/12/2026 08:00", texto);
            Assert.Contains("Campo: Inspetor | Valor: Carla", texto);
        }

        [Fact]
        public void CITVNovoPreencheOFormularioSemENasMargensDadas()
        {
            PreencherOrgao();
            // One RelatorioCITV instance builds both forms. This shows a second call does not
            // carry over the first call's margins.
            RelatorioCITV citv = new RelatorioCITV(CSV());
            using (ReportViewer semMargens = new ReportViewer())
            using (ReportViewer comMargens = new ReportViewer())
            {
                citv.GeraFormularioNovo(semMargens);
                citv.GeraFormularioNovo(comMargens, 5, 10);

                string texto = Texto(semMargens.LocalReport);
                // With no margins given, all four are expected to be 0. With 5 and 10, Left is 20
                // and Top is 40, each value multiplied by four.
                Assert.Contains("Left=0 Right=0 Top=0 Bottom=0", texto);
                Assert.Contains("Campo: CNPJ | Valor: 529.982.247-25", texto);
                Assert.Contains("Campo: Altura | Valor: 3900", texto);
                // The CNPJ field is expected to hold the owner's formatted CPF, and PBT 23 is
                // expected with two decimals as "23,00".
                Assert.Contains("Campo: PesoBrutoTotal | Valor: 23,00", texto);
                Assert.Contains("Left=20 Right=0 Top=40 Bottom=0", Texto(comMargens.LocalReport));
            }
        }

        [Fact]
        public void CITVAntigoAutenticaComONumeroDoCSVOuODoSerpro()
        {
            PreencherOrgao();
            using (ReportViewer doCSV = new ReportViewer())
            using (ReportViewer doSerpro = new ReportViewer())
            {
                new RelatorioCITV(CSV()).GeraFormularioAntigo(doCSV, 7.5, 12.5);
                new RelatorioCITV(Serpro()).GeraFormularioAntigo(doSerpro, 7.5, 12.5);

                string texto = Texto(doCSV.LocalReport);
                Assert.Contains("Titulo: CITV (formulário antigo)", texto);
                // The same factor of four applies to the old form: 7.5 gives Left=30 and 12.5
                // gives Top=50.
                Assert.Contains("Left=30 Right=0 Top=50 Bottom=0", texto);
                Assert.Contains("Campo: AutenticacaoEletronica | Valor: 000000123-05", texto);
                texto = Texto(doSerpro.LocalReport);
                // For a Serpro inspection the authentication is its own number string as stored,
                // not a padded numeric one.
                Assert.Contains("Campo: AutenticacaoEletronica | Valor: BA2026000123", texto);
                Assert.Contains("Campo: DataEmissao | Valor: 03/12/2026", texto);
            }
        }

        [Fact]
        public void CSVNovoGravaOHtmlComUmaLinhaPorEixoMedido()
        {
            PreencherOrgao();
            InspecaoCSVSerpro serpro = Serpro();
            // Values are set only for axles 1, 2 and 4. The assertions expect exactly three
            // measurement rows, with row 2 labelled axle 4.
            serpro.LinhaMecanizada = new InspecaoLinhaMecanizada { DesequilibrioFreioServicoEixo1 = 10, DesequilibrioFreioServicoEixo2 = 12, DesequilibrioFreioServicoEixo4 = 5 };
            // A GUID-named folder keeps this test's HTML apart from other files in the temp
            // directory. It is removed recursively at the end.
            string pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);

            RelatorioCSVNovo relatorio = new RelatorioCSVNovo(serpro, pasta);

            Assert.Equal(pasta, Path.GetDirectoryName(relatorio.CpsvHtmlPath));
            string html = File.ReadAllText(relatorio.CpsvHtmlPath);
            // The HTML is read raw here, so the values are matched in their tag form.
            Assert.Contains("<tr><th>Cabecalho.TipoCSV</th><td>SINISTRADO</td></tr>", html);
            Assert.Contains("<tr><th>Proprietario.Municipio</th><td>Salvador</td></tr>", html);
            Assert.Contains("<tr><th>MedicoesCSV[1].DesequilibrioFreios</th><td>12</td></tr>", html);
            Assert.Contains("<tr><th>MedicoesCSV[2].Eixo</th><td>4</td></tr>", html);
            Assert.DoesNotContain("MedicoesCSV[3]", html);
            Assert.Contains("<tr><th>ItensVistoriados[0].ItensTeste[0].Reprovado</th><td>True</td></tr>", html);
            Directory.Delete(pasta, true);
        }

        [Fact]
        public void CSVNovoSemUmaDasFotosLevantaImagemInvalida()
        {
            PreencherOrgao();
            InspecaoCSVSerpro serpro = Serpro();
            // With one photo missing, the constructor itself is expected to throw before any HTML
            // is written.
            serpro.InspecaoMovelCSV.FotoTraseira = null;

            Assert.Throws<ImagemInvalidaException>(() => new RelatorioCSVNovo(serpro, Path.GetTempPath()));
        }
    }
}
