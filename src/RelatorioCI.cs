/*
 * Turns one inspection record into the input object that a report generator writes into a WinForms
 * ReportViewer, and separately renders a viewer's report to a PDF file. All the work happens
 * inside the constructor, which stores the inspection and viewer and then calls GeraDados once.
 * GeraDados reads the inspection, the Parametro.Instancia settings and the Orgao.Instancia
 * organisation data, fills each section of an EntradaCI, and passes it to the generator only if
 * the viewer is usable. Exportar is static and builds nothing itself: it renders whatever the
 * viewer's LocalReport holds when it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using UGC.Comum.Negocio.Dominio;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using VistoriaPro.OIC.Uteis;
using GeradorCIDominio;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// Holds one inspection and one viewer. The report is built once, during construction, so later
    /// changes to the inspection object are not reflected unless a new instance is created.
    /// </summary>
    public class RelatorioCI
    {
        /// <summary>
        /// Source of every value in the report; it is read but never modified here.
        /// </summary>
        private readonly InspecaoCI _inspecao;
        /// <summary>
        /// Created per instance in the constructor and used once at the end of GeraDados to load
        /// the built entry into the viewer.
        /// </summary>
        private readonly GeradorCI.Gerador _gerador;
        /// <summary>
        /// May be null; GeraDados still builds the entry but skips generation when this is null or
        /// disposed.
        /// </summary>
        private readonly ReportViewer _rptCI;
        /// <summary>
        /// Fixed label used where a weight or capacity is shown as NA; set in the constructor
        /// before GeraDados reads it.
        /// </summary>
        private readonly string _abreviaturaNA;
        /// <summary>
        /// Fixed label used for zero or missing measures and plates; FormatarMedidaPeso returns it
        /// for a zero weight.
        /// </summary>
        private readonly string _abreviaturaND;

        public RelatorioCI(InspecaoCI inspecao, ReportViewer localReport)
        {
            this._inspecao = inspecao;
            this._gerador = new GeradorCI.Gerador();
            this._rptCI = localReport;
            this._abreviaturaNA = "NA";
            this._abreviaturaND = "ND";

            // Must stay last: GeraDados reads the abbreviation fields and the generator assigned
            // above, so calling it earlier would use unset values.
            GeraDados();
        }

        /// <summary>
        /// Formats a weight that is treated as tonnes. Zero gives ND; with tonelada set it gives
        /// the helper's decimal text plus "t"; otherwise the value is multiplied by 1000, truncated
        /// to an int and printed with group separators plus "kg", e.g. 1.5 becomes 1500 and prints
        /// as "1.500kg" under a Brazilian culture.
        /// </summary>
        private string FormatarMedidaPeso(decimal peso, bool tonelada)
        {
            if (peso == decimal.Zero)
                return this._abreviaturaND;

            if (tonelada)
                return string.Format("{0}t", FormatadorRelatorio.FormataDecimal(peso));

            // The decimal-to-int cast drops the fraction (0.0004 becomes 0 and prints "0kg") and
            // throws OverflowException if the product is outside the int range.
            int valor = (int)(peso * 1000);
            return string.Format("{0:#,0}kg", valor);
        }

        /// <summary>
        /// Fills the EntradaCI section by section: document flags, organisation, owner, current and
        /// original vehicle, photos, numbering, inspection data, receipt text, GNV, emissions,
        /// brake tests, non-conformities and checklist. It ends by handing the entry to the
        /// generator.
        /// </summary>
        private void GeraDados()
        {
            EntradaCI entrada = new EntradaCI();

            // Most flags below depend on Conforme: a conforming inspection produces the RI layout
            // and a non-conforming one the RNC layout.
            entrada.PropriedadesDocumento.Aprovado = this._inspecao.Conforme;
            // Equivalent to Conforme or the parameter; the parameter only matters for
            // non-conforming inspections. The same pattern applies to the Inmetro logo below.
            entrada.PropriedadesDocumento.ExibirDadosCRLV = this._inspecao.Conforme || (!this._inspecao.Conforme && Parametro.Instancia.MostarDadosAnterioresRNCCI);
            entrada.PropriedadesDocumento.ExibirIconeReprovado = Parametro.Instancia.ExibirReprovadoRNC;
            entrada.PropriedadesDocumento.ExibirNumeroCSVNoCIReprovado = Parametro.Instancia.ExibirNumeroCSVNoCIReprovado;
            entrada.PropriedadesDocumento.ExibirLogoINMETRO = this._inspecao.Conforme || (!this._inspecao.Conforme && Parametro.Instancia.MostrarSimboloInmetroRNCCI);
            entrada.PropriedadesDocumento.InspecaoGNV = this._inspecao.EGNV;
            // Measurements and GNV data can be hidden only on non-conforming reports; a conforming
            // report always keeps them.
            entrada.PropriedadesDocumento.SuprimirDadosMedicoes = !this._inspecao.Conforme && Parametro.Instancia.SuprimirMedicoesCINaoConforme;
            entrada.PropriedadesDocumento.SuprimirDadosGNV = !this._inspecao.Conforme && Parametro.Instancia.SuprimirGNVCINaoConforme;
            // The approval date is hidden when the parameter is off or the inspection did not
            // conform, so it only ever appears on conforming reports.
            entrada.PropriedadesDocumento.SuprimirDataAprovacao = !Parametro.Instancia.MostrarDataAprovacaoCI || !this._inspecao.Conforme;
            entrada.PropriedadesDocumento.SuprimirDataVencimento = !Parametro.Instancia.MostrarDataValidadeCI;
            entrada.PropriedadesDocumento.SuprimirDeclaracaoRecebimento = !Parametro.Instancia.MostrarDeclaracaoRecebimentoCI;
            // These section flags mirror the null checks further down: a section is suppressed
            // exactly when its measurement object is absent, and the matching block that fills it
            // is skipped for the same reason.
            entrada.PropriedadesDocumento.SuprimirEmissaoDiesel = this._inspecao.Opacidade == null;
            entrada.PropriedadesDocumento.SuprimirEmissoes = this._inspecao.AnaliseGasesCL == null && this._inspecao.AnaliseGasesGNV == null;
            entrada.PropriedadesDocumento.SuprimirEnderecoProprietario = !Parametro.Instancia.MostrarEnderecoProprietarioCI;
            entrada.PropriedadesDocumento.SuprimirFotosAdicionais = Parametro.Instancia.SuprimirFotosAdicionaisCI;
            entrada.PropriedadesDocumento.SuprimirFrenagemMotocicleta = this._inspecao.FrenagemMotocicleta == null;
            // The brake tester table also needs PodeMostrarFrenometro, so it is hidden for any
            // vehicle whose type is not one of the three motorcycle-like names, even when
            // measurements exist.
            entrada.PropriedadesDocumento.SuprimirFrenometro = !PodeMostrarFrenometro() || this._inspecao.Frenometro == null;
            entrada.PropriedadesDocumento.SuprimirLinhaInspecao = this._inspecao.LinhaMecanizada == null;
            entrada.PropriedadesDocumento.SuprimirNotaFiscalCompraVeiculo = Parametro.Instancia.SuprimirNFCI;
            // Reinspection data appears only on non-conforming reports and only when the parameter
            // allows it.
            entrada.PropriedadesDocumento.SuprimirReinspecoes = this._inspecao.Conforme || !Parametro.Instancia.MostrarReinspecaoRNCCI;
            entrada.PropriedadesDocumento.SuprmirTabelaMedicoesFrenagem = !Parametro.Instancia.ExibirFrenagemCompletaCI;
            // The title is chosen only from Conforme and is independent of the RI/RNC wording used
            // later in the receipt text.
            entrada.PropriedadesDocumento.TipoDocumento = (this._inspecao.Conforme ? "RELATÓRIO DE INSPEÇÃO - RI" : "RELATÓRIO DE NÃO CONFORMIDADE(S) - RNC");
            // Casts the stored integer code to the enum; C# does not validate the cast, so an
            // unknown code passes through as an undefined enum value.
            entrada.PropriedadesDocumento.TabelaReinspecao = (TabelaReinspecao)Parametro.Instancia.CodTabelaReinspecaoCI;

            // Organisation block, taken from the singleton organisation record rather than the
            // inspection.
            entrada.Organismo.CEPOIA = NumeroCEP.Formatar(Orgao.Instancia.CEP);
            entrada.Organismo.CNPJOIA = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            entrada.Organismo.EmailOIA = FormatadorRelatorio.TrataCampoDocumento(Orgao.Instancia.Email);
            entrada.Organismo.EnderecoOIA = Orgao.Instancia.Endereco;
            // Falls back to the literal "OIA-SV" when the parameter is null or empty.
            entrada.Organismo.IdentificacaoOIA = string.IsNullOrEmpty(Parametro.Instancia.IdentificacaoOIACI) ? "OIA-SV" : Parametro.Instancia.IdentificacaoOIACI;
            entrada.Organismo.TextoLogoInmetro = Parametro.Instancia.TextoLogoInmetro;
            entrada.Organismo.LogoOIA = FormatadorRelatorio.TrataImagem(Parametro.Instancia.Logo);
            entrada.Organismo.MunicipioOIA = Orgao.Instancia.Municipio.Nome;
            // Left-pads to four digits, e.g. 12 becomes "0012"; a longer number is kept whole.
            entrada.Organismo.NumeroOIA = Orgao.Instancia.NumeroOIASV.ToString().PadLeft(4, '0');
            entrada.Organismo.RazaoSocialOIA = Orgao.Instancia.RazaoSocial;
            entrada.Organismo.TelefoneOIA = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);
            entrada.Organismo.UFOIA = Orgao.Instancia.Municipio.UF.Sigla;
            
            entrada.Proprietario.CEP = NumeroCEP.Formatar(this._inspecao.CEP);
            // Uses the CPF when it validates; otherwise the CNPJ is formatted, whatever it holds,
            // so an owner with neither shows the CNPJ formatter's result.
            entrada.Proprietario.CPFCNPJ = (NumeroCPF.Validar(this._inspecao.CPF) ? NumeroCPF.Formatar(this._inspecao.CPF) : NumeroCNPJ.Formatar(this._inspecao.CNPJ));
            entrada.Proprietario.Endereco = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Endereco).ToUpper();
            entrada.Proprietario.Municipio = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Municipio).ToUpper();
            entrada.Proprietario.Proprietariov = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Proprietario).ToUpper();
            entrada.Proprietario.UF = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.UF);
            
            string telefone = NumeroTelefone.Formatar(this._inspecao.Telefone);
            string fax = NumeroTelefone.Formatar(this._inspecao.Fax);
            string email = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Email);
            // The two " / " separators are always present, so empty phone, fax or e-mail values
            // leave blank slots between them.
            entrada.Proprietario.TelefoneFaxEmail = string.Format("{0} / {1} / {2}", telefone, fax, email);

            // Fallback text for zero passenger capacity: NA for a vehicle type with code 11, ND
            // for any other type or when the type is missing. It is used only on the passenger
            // line below.
            string capacidadeCargaCaminhao = (this._inspecao.Veiculo.Tipo != null && this._inspecao.Veiculo.Tipo.Codigo == 11 ? this._abreviaturaNA : this._abreviaturaND);
            string capacidadeCargaTonelada = FormatarMedidaPeso(this._inspecao.Veiculo.CapacidadeCarga, Parametro.Instancia.UnidadeToneladaCI);
            string capacidadePassageirosOnibus = string.Format("{0}P", this._inspecao.Veiculo.CapacidadePassageiros);
            entrada.DadosAtuaisVeiculo.CapacidadeCarga = capacidadeCargaTonelada;
            // With the NA/ND parameter on and zero passengers this shows NA or ND from the line
            // above; otherwise it shows the count with a P, e.g. "0P" when the parameter is off.
            entrada.DadosAtuaisVeiculo.CapacidadePassageiros = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.Veiculo.CapacidadePassageiros == 0 ? capacidadeCargaCaminhao : capacidadePassageirosOnibus);
            // Unlike PBT and Tara, a zero CMT never reaches FormatarMedidaPeso: it shows ND when
            // the parameter is on and NA when it is off.
            entrada.DadosAtuaisVeiculo.CMT = (this._inspecao.Veiculo.CMT == decimal.Zero ? (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara ? this._abreviaturaND : this._abreviaturaNA) : FormatarMedidaPeso(this._inspecao.Veiculo.CMT, Parametro.Instancia.UnidadeToneladaCI));
            // A zero PBT shows ND either way, because FormatarMedidaPeso also returns ND for zero;
            // the parameter only decides which branch produces it. The Tara line behaves the same.
            entrada.DadosAtuaisVeiculo.PBT = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.Veiculo.PBT == decimal.Zero ? this._abreviaturaND : FormatarMedidaPeso(this._inspecao.Veiculo.PBT, Parametro.Instancia.UnidadeToneladaCI));
            entrada.DadosAtuaisVeiculo.Tara = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.Veiculo.Tara == decimal.Zero ? this._abreviaturaND : FormatarMedidaPeso(this._inspecao.Veiculo.Tara, Parametro.Instancia.UnidadeToneladaCI));

            entrada.DadosAtuaisVeiculo.AnoFabricacao = this._inspecao.Veiculo.AnoFabricacao.ToString();
            entrada.DadosAtuaisVeiculo.AnoModelo = this._inspecao.Veiculo.AnoModelo.ToString();
            // Each lookup field (body, fuel, colour, species, make, type) becomes an empty string
            // when absent and is otherwise upper-cased.
            entrada.DadosAtuaisVeiculo.Carrocaria = (this._inspecao.Veiculo.Carrocaria == null ? string.Empty : this._inspecao.Veiculo.Carrocaria.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.CarroceriaOnibus = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Veiculo.CarroceriaOnibus);
            entrada.DadosAtuaisVeiculo.Chassi = this._inspecao.Veiculo.Chassi ?? string.Empty;
            // The current vehicle's units have no space ("150cc", "110cv"), while the
            // original-vehicle block adds one ("150 cc").
            entrada.DadosAtuaisVeiculo.Cilindradas = this._inspecao.Veiculo.Cilindradas.ToString() + "cc";
            entrada.DadosAtuaisVeiculo.Combustivel = (this._inspecao.Veiculo.Combustivel == null ? string.Empty : this._inspecao.Veiculo.Combustivel.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.Cor = (this._inspecao.Veiculo.Cor == null ? string.Empty : this._inspecao.Veiculo.Cor.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.Especie = (this._inspecao.Veiculo.Especie == null ? string.Empty : this._inspecao.Veiculo.Especie.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.MarcaModelo = (this._inspecao.Veiculo.Marca == null ? string.Empty : this._inspecao.Veiculo.Marca.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.NotaFiscalCompra = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Veiculo.NumeroNF);
            // An empty plate shows ND here; the original-vehicle block uses a different fallback
            // built from the invoice number.
            entrada.DadosAtuaisVeiculo.Placa = (string.IsNullOrEmpty(this._inspecao.Veiculo.Placa) ? this._abreviaturaND : this._inspecao.Veiculo.Placa.Valor);
            entrada.DadosAtuaisVeiculo.Potencia = this._inspecao.Veiculo.Potencia.ToString() + "cv";
            entrada.DadosAtuaisVeiculo.Tipo = (this._inspecao.Veiculo.Tipo == null ? string.Empty : this._inspecao.Veiculo.Tipo.Nome.ToUpper());
            entrada.DadosAtuaisVeiculo.Renavam = this._inspecao.Renavam;

            // Original
            if (this._inspecao.VeiculoAnterior != null)
            {
                // The original-vehicle section is filled only when a previous vehicle exists;
                // otherwise DadosOriginaisVeiculo keeps whatever EntradaCI gave it. The NA/ND and
                // weight rules are the same as for the current vehicle.
                string capacidadeCargaCaminhaoOriginal = (this._inspecao.VeiculoAnterior.Tipo != null && this._inspecao.VeiculoAnterior.Tipo.Codigo == 11 ? this._abreviaturaNA : this._abreviaturaND);
                string capacidadePassageirosOnibusOriginal = string.Format("{0}P", this._inspecao.VeiculoAnterior.CapacidadePassageiros);
                string capacidadeCargaToneladaOriginal = FormatarMedidaPeso(this._inspecao.VeiculoAnterior.CapacidadeCarga, Parametro.Instancia.UnidadeToneladaCI);
                entrada.DadosOriginaisVeiculo.CapacidadeCarga = capacidadeCargaToneladaOriginal;
                entrada.DadosOriginaisVeiculo.CapacidadePassageiros = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.VeiculoAnterior.CapacidadePassageiros == 0 ? capacidadeCargaCaminhaoOriginal : capacidadePassageirosOnibusOriginal);
                entrada.DadosOriginaisVeiculo.CMT = (this._inspecao.VeiculoAnterior.CMT == decimal.Zero ? (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara ? this._abreviaturaND : this._abreviaturaNA) : FormatarMedidaPeso(this._inspecao.VeiculoAnterior.CMT, Parametro.Instancia.UnidadeToneladaCI));
                entrada.DadosOriginaisVeiculo.PBT = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.VeiculoAnterior.PBT == decimal.Zero ? this._abreviaturaND : FormatarMedidaPeso(this._inspecao.VeiculoAnterior.PBT, Parametro.Instancia.UnidadeToneladaCI));
                entrada.DadosOriginaisVeiculo.Tara = (Parametro.Instancia.ExibirNDPBTCMTLotacaoTara && this._inspecao.VeiculoAnterior.Tara == decimal.Zero ? this._abreviaturaND : FormatarMedidaPeso(this._inspecao.VeiculoAnterior.Tara, Parametro.Instancia.UnidadeToneladaCI));
                entrada.DadosOriginaisVeiculo.AnoFabricacao = this._inspecao.VeiculoAnterior.AnoFabricacao.ToString();
                entrada.DadosOriginaisVeiculo.AnoModelo = this._inspecao.VeiculoAnterior.AnoModelo.ToString();
                entrada.DadosOriginaisVeiculo.Carrocaria = (this._inspecao.VeiculoAnterior.Carrocaria == null ? string.Empty : this._inspecao.VeiculoAnterior.Carrocaria.Nome.ToUpper());
                entrada.DadosOriginaisVeiculo.Chassi = (this._inspecao.VeiculoAnterior.Chassi == null ? string.Empty : this._inspecao.VeiculoAnterior.Chassi);
                entrada.DadosOriginaisVeiculo.Cilindradas = this._inspecao.VeiculoAnterior.Cilindradas.ToString() + " cc";
                entrada.DadosOriginaisVeiculo.Combustivel = (this._inspecao.VeiculoAnterior.Combustivel == null ? string.Empty : this._inspecao.VeiculoAnterior.Combustivel.Nome.ToUpper());
                entrada.DadosOriginaisVeiculo.Cor = (this._inspecao.VeiculoAnterior.Cor == null ? string.Empty : this._inspecao.VeiculoAnterior.Cor.Nome.ToUpper());
                entrada.DadosOriginaisVeiculo.Especie = (this._inspecao.VeiculoAnterior.Especie == null ? string.Empty : this._inspecao.VeiculoAnterior.Especie.Nome.ToUpper());
                entrada.DadosOriginaisVeiculo.MarcaModelo = (this._inspecao.VeiculoAnterior.Marca == null ? string.Empty : this._inspecao.VeiculoAnterior.Marca.Nome.ToUpper());
                // Without an original plate this shows "NF" followed by the current vehicle's
                // invoice number, not the previous vehicle's.
                entrada.DadosOriginaisVeiculo.Placa = (string.IsNullOrEmpty(this._inspecao.VeiculoAnterior.Placa) ? "NF" + FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Veiculo.NumeroNF) : this._inspecao.VeiculoAnterior.Placa.Valor);
                entrada.DadosOriginaisVeiculo.Potencia = this._inspecao.VeiculoAnterior.Potencia.ToString() + " cv";
                entrada.DadosOriginaisVeiculo.Tipo = (this._inspecao.VeiculoAnterior.Tipo == null ? string.Empty : this._inspecao.VeiculoAnterior.Tipo.Nome.ToUpper());
                // Renavam comes from the inspection, so both vehicle sections show the same value.
                entrada.DadosOriginaisVeiculo.Renavam = this._inspecao.Renavam;
            }

            // Photos are fetched by fixed key names; a missing photo is handled as null in the
            // flags below.
            byte[] fotoTraseira = this._inspecao.ObterFoto("TRASEIRA");
            byte[] fotoDianteira = this._inspecao.ObterFoto("DIANTEIRA");
            byte[] fotoChassi = this._inspecao.ObterFoto("CHASSI");

            // The rear photo is never hidden on a conforming report, even when it is null. On a
            // non-conforming report it is hidden when the parameter is on, the photo is null, or
            // it has zero bytes.
            bool suprimirFoto = !this._inspecao.Conforme && (!(!Parametro.Instancia.SuprimirFotoCINaoConforme && fotoTraseira != null) || fotoTraseira.Length == 0);
            // Chassis and front photos are hidden when null or empty on any report, and also on
            // non-conforming reports when the parameter is on. Short-circuiting means Length is
            // read only after the null check has passed.
            bool suprimirFotoChassi = !((!Parametro.Instancia.SuprimirFotoCINaoConforme || this._inspecao.Conforme) && fotoChassi != null) || fotoChassi.Length == 0;
            bool suprimirFotoDianteira = !((!Parametro.Instancia.SuprimirFotoCINaoConforme || this._inspecao.Conforme) && fotoDianteira != null) || fotoDianteira.Length == 0;

            // The bytes are passed on even when the matching flag hides the photo; the flags alone
            // control what is shown.
            entrada.Inspecao.FotoChassi = fotoChassi;
            entrada.Inspecao.FotoTraseira = fotoTraseira;
            entrada.Inspecao.FotoDianteira = fotoDianteira;
            entrada.PropriedadesDocumento.SuprimirFoto = suprimirFoto;
            entrada.PropriedadesDocumento.SuprimirFotoChassi = suprimirFotoChassi;
            entrada.PropriedadesDocumento.SuprimirFotoDianteira = suprimirFotoDianteira;

            string numeroCI;
            // A special number is used verbatim and skips the date, prefix and suffix rules below.
            if (!string.IsNullOrEmpty(this._inspecao.NumeracaoEspecial))
            {
                numeroCI = this._inspecao.NumeracaoEspecial;
            }
            else
            {
                // Uses either the single shared sequence or the separate sequence for conforming
                // or non-conforming results.
                if (Parametro.Instancia.UsarNumeracaoUnicaCI)
                    numeroCI = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NumeroCI);
                else
                    numeroCI = (this._inspecao.Conforme ? FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NumeroCIConforme) : FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NumeroCINaoConforme));

                if (Parametro.Instancia.IncluirDataNumeroCI)
                {
                    // Adds the eight-digit emission date and a slash before the number, padded to
                    // five digits, e.g. number 42 becomes the date, "/" and "00042".
                    numeroCI = this._inspecao.DataEmissao.ToString("yyyyMMdd") + "/" + numeroCI.PadLeft(5, '0');
                }

                if (!string.IsNullOrEmpty(Parametro.Instancia.PrefixoNumeroCI))
                {
                    // The prefix is applied after the date step, so it ends up in front of the
                    // date as well.
                    numeroCI = Parametro.Instancia.PrefixoNumeroCI + numeroCI;
                }

                if (!string.IsNullOrEmpty(Parametro.Instancia.SufixoNumeroCI))
                {
                    numeroCI = numeroCI + Parametro.Instancia.SufixoNumeroCI;
                }
            }
            
            string numeroCSV;
            if (!string.IsNullOrWhiteSpace(this._inspecao.NumeroCSVNovo))
            {
                // A 15-character new-format CSV number is split 9-2/4, e.g. "123456789019999"
                // becomes "123456789-01/9999"; any other length is shown as stored.
                if (this._inspecao.NumeroCSVNovo.Length == 15)
                {
                    numeroCSV = $"{this._inspecao.NumeroCSVNovo.Substring(0, 9)}-{this._inspecao.NumeroCSVNovo.Substring(9, 2)}/{this._inspecao.NumeroCSVNovo.Substring(11)}";
                }
                else
                {
                    numeroCSV = this._inspecao.NumeroCSVNovo;
                }
            }
            else
            {
                // Legacy format: the number is padded to nine digits and the check digit to two,
                // e.g. 1234 and 5 give "000001234-05"; no number gives an empty string.
                numeroCSV = (this._inspecao.NumeroCSV.HasValue ? string.Format("{0}-{1}", this._inspecao.NumeroCSV.GetValueOrDefault().ToString().PadLeft(9, '0'), this._inspecao.DigitoVerificadorCSV.GetValueOrDefault().ToString().PadLeft(2, '0')) : string.Empty);

                // The year is appended even when the number was missing, which yields just a slash
                // and the year.
                if (this._inspecao.AnoCSV.HasValue)
                    numeroCSV = string.Format("{0}/{1}", numeroCSV, this._inspecao.AnoCSV.Value);
            }

            entrada.Inspecao.CREAInspetor = (this._inspecao.Inspetor == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Inspetor.CREA));
            entrada.Inspecao.CREAResponsavelTecnico = (this._inspecao.ResponsavelTecnico == null ? string.Empty : FormatadorRelatorio.TrataCampoDocumento(this._inspecao.ResponsavelTecnico.CREA));
            entrada.Inspecao.DataAprovacao = FormatadorRelatorio.FormataData(this._inspecao.DataAprovacao);
            entrada.Inspecao.DataEmissao = this._inspecao.DataEmissao.ToString("dd/MM/yyyy");
            entrada.Inspecao.DataInspecao = this._inspecao.DataInspecao.ToString("dd/MM/yyyy");
            entrada.Inspecao.DataVencimento = this._inspecao.DataVencimento.ToString("dd/MM/yyyy");
            entrada.Inspecao.Inspetor = (this._inspecao.Inspetor == null ? string.Empty : this._inspecao.Inspetor.Nome);
            // The configured closing text appears only on conforming reports.
            entrada.Inspecao.MensagemResultados = (!this._inspecao.Conforme ? string.Empty : Parametro.Instancia.TextoCIConforme);
            entrada.Inspecao.ModeloCI = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.ReferenciaModelo);
            entrada.Inspecao.Modificacao = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Modificacao);
            entrada.Inspecao.NomeCondutor = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NomeCondutor).ToUpper();
            entrada.Inspecao.NotaFiscalOIA = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NumeroNF);
            entrada.Inspecao.NumeroCI = numeroCI;
            entrada.Inspecao.NumeroCSV = numeroCSV;
            entrada.Inspecao.NumeroOS = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.NumeroOS);
            entrada.Inspecao.Observacao = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Observacao);
            entrada.Inspecao.Procedimentos = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Procedimentos);
            entrada.Inspecao.ResponsavelTecnico = (this._inspecao.ResponsavelTecnico == null ? string.Empty : this._inspecao.ResponsavelTecnico.Nome);
            // The inspection type's display text comes from the TiposCI lookup, keyed by the
            // inspection's type.
            entrada.Inspecao.TipoInspecao = Enums.TiposCI()[this._inspecao.Tipo];
            entrada.Inspecao.NumeroReinspecao = this._inspecao.NumeroReinspecao;

            string escopoAcreditacao = (this._inspecao.EscopoAcreditacao == null ? string.Empty : this._inspecao.EscopoAcreditacao.Nome);
            // Reference documents go in front of the scope name; with no scope the result ends in
            // " / ".
            if (!string.IsNullOrEmpty(this._inspecao.DocumentosReferencia)) escopoAcreditacao = this._inspecao.DocumentosReferencia + " / " + escopoAcreditacao;
            entrada.Inspecao.EscopoAcreditacao = escopoAcreditacao;

            // These fragments are empty when there is no CSV number or no GNV data, so the
            // sentences below read correctly without them.
            string csv = (string.IsNullOrEmpty(numeroCSV) ? string.Empty : string.Format(", CSV nº {0}", numeroCSV));
            string gnv = (this._inspecao.EGNV && this._inspecao.GNV != null ? string.Format(", Selo GNV: {0}", FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.NumeroSelo)) : string.Empty);
            // Fixed receipt text for conforming reports, built from the final CI number plus the
            // CSV and GNV fragments.
            string reciboVeicular = "Declaro o recebimento do RI n° " + numeroCI + csv + gnv + ", referente à Inspeção Técnica realizada no veículo acima mencionado. E estou ciente que, em caso de perda, roubo ou extravio de qualquer um desses documentos, ou caso expire o prazo de 30 dias para usá-lo no DETRAN (quando aplicável), pagarei por nova Inspeção Técnica e da obrigatoriedade, quando aplicável, do Selo GNV junto aos documentos do veículo.";
            // The non-conforming receipt uses the configured text when present, otherwise a
            // default template that already contains the CSV fragment and a #numeroCI# marker.
            string reciboRNC = (string.IsNullOrEmpty(Parametro.Instancia.DeclaracaoRecebimentoRNCCI) ? "Declaro o recebimento do Relatório de Inspeção nº #numeroCI#" + csv + ", referente à Inspeção Técnica realizada no veículo acima mencionado. E estou ciente que, caso o prazo máximo de retorno seja ultrapassado, pagarei por nova Inspeção Técnica." : Parametro.Instancia.DeclaracaoRecebimentoRNCCI);
            // Both markers are replaced in either text, so a configured declaration can use
            // #numeroCI# and #numeroCSV#.
            reciboRNC = reciboRNC.Replace("#numeroCI#", numeroCI).Replace("#numeroCSV#", numeroCSV);
            string declaracaoRecebimento = (this._inspecao.Conforme ? reciboVeicular : reciboRNC);
            entrada.Inspecao.DeclaracaoRecebimento = declaracaoRecebimento;

            // The GNV section, cylinders and components are filled only when the inspection is
            // flagged GNV and its GNV data exists.
            if (this._inspecao.EGNV && this._inspecao.GNV != null)
            {
                entrada.GNV.MarcaRedutor = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.MarcaRedutor);
                entrada.GNV.SerieRedutor = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.NumeroSerieRedutor);
                entrada.GNV.Selo = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.NumeroSelo);
                entrada.GNV.CertificadoComponentes = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.CertificadosComponentes);
                entrada.GNV.NumeroCAGN = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.NumeroCAGN);
                entrada.GNV.NomeCAGN = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.KitCAGN);
                entrada.GNV.EmpresaCAGN = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.EmpresaDetentoraCAGN);
                entrada.GNV.AtestadoQualidade = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.AtestadoQualidade);
                entrada.GNV.Instalador = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.GNV.Instalador);
                entrada.GNV.SuprimirCAGN = Parametro.Instancia.SuprimirCAGNCI;

                // The next-inspection line is set only when the parameter is on and a date exists;
                // otherwise the field keeps its default.
                if (Parametro.Instancia.MostrarProximaInspecaoGNVCI && this._inspecao.GNV.DataProximaInspecao.HasValue)
                    entrada.GNV.ProximaInspecaoGNV = string.Format("DATA LIMITE PARA PRÓXIMA INSPEÇÃO: {0}", FormatadorRelatorio.FormataData(this._inspecao.GNV.DataProximaInspecao));

                // Adds a line break only when an observation is already present, so the appended
                // requalification text starts on its own line without leaving a blank first line.
                entrada.Inspecao.Observacao += (!string.IsNullOrEmpty(entrada.Inspecao.Observacao) ? Environment.NewLine : string.Empty);
                // The text returned for the inspection date and the raw observation is appended to
                // the formatted observation set earlier.
                entrada.Inspecao.Observacao += this._inspecao.GNV.ObservacaoRequalificacaoCilindros(this._inspecao.DataInspecao, this._inspecao.Observacao);

                // One GNVCilindro per cylinder, in the order the inspection lists them.
                entrada.GNV.Cilindros = new List<GNVCilindro>();
                foreach (InspecaoVeiculoCilindroGNV item in this._inspecao.GNV.Cilindros)
                {
                    GNVCilindro cilindro = new GNVCilindro();
                    cilindro.Marca = FormatadorRelatorio.TrataCampoDocumento(item.Marca);
                    cilindro.NumeroSerie = FormatadorRelatorio.TrataCampoDocumento(item.NumeroSerie);
                    cilindro.Capacidade = FormatadorRelatorio.FormataDecimal2Casa(item.CapacidadeVolumetrica);
                    // Dates are shown as month and year only; a missing last requalification
                    // leaves the field empty.
                    cilindro.Fabricacao = item.Fabricacao.ToString("MM/yyyy");
                    cilindro.UltimaRequalificacao = (item.UltimaRequalificacao.HasValue ? item.UltimaRequalificacao.Value.ToString("MM/yyyy") : string.Empty);
                    cilindro.ProximaRequalificacao = item.ProximaRequalificacao.ToString("MM/yyyy");
                    cilindro.Certificacao = FormatadorRelatorio.TrataCampoDocumento(item.Certificado);

                    // Months left are counted from the inspection date, not from today.
                    int mesesProximaRequalificacao = item.MesesProximaRequalificacao(this._inspecao.DataInspecao);
                    cilindro.MesesFaltantes = mesesProximaRequalificacao.ToString();

                    entrada.GNV.Cilindros.Add(cilindro);
                }

                // With no components, neither the component list nor its suppression flag is set,
                // so both keep EntradaCI's defaults.
                if (this._inspecao.GNV.Componentes != null && this._inspecao.GNV.Componentes.Count > 0)
                {
                    entrada.PropriedadesDocumento.SuprimirComponentesGNV = !Parametro.Instancia.MostrarComponentesGNVCI;
                    entrada.ComponentesGNV = new List<GNVComponente>();

                    foreach (InspecaoVeiculoComponenteGNV item in this._inspecao.GNV.Componentes)
                    {
                        // Null component fields become empty strings before the entry is
                        // constructed.
                        entrada.ComponentesGNV.Add(new GNVComponente(item.Componente ?? string.Empty, item.MarcaModelo ?? string.Empty, item.NumeroSerie ?? string.Empty, item.CertificadoSBAC ?? string.Empty));
                    }
                }
            }

            // Gases
            if (this._inspecao.AnaliseGasesCL != null || this._inspecao.AnaliseGasesGNV != null)
            {
                // The GNV analysis is added before the liquid-fuel one, so when both exist First()
                // below takes resolution and equipment from the GNV analysis.
                List<InspecaoAnaliseGases> analisesGases = new List<InspecaoAnaliseGases>();
                if (this._inspecao.AnaliseGasesGNV != null)
                    analisesGases.Add(this._inspecao.AnaliseGasesGNV);
                if (this._inspecao.AnaliseGasesCL != null)
                    analisesGases.Add(this._inspecao.AnaliseGasesCL);

                // The overall result fails only if an analysis is explicitly false; a null
                // Aprovado counts as not failing, e.g. GNV null plus CL false gives Reprovado, and
                // both null gives Aprovado.
                string resultado = (analisesGases.Any(x => x.Aprovado.HasValue && !x.Aprovado.Value) ? "Reprovado" : "Aprovado");

                // First() cannot fail here because this block runs only when at least one analysis
                // was added. NaoSeAplica leaves the resolution blank.
                string resolucao = (analisesGases.First().Resolucao == ResolucaoAnaliseGases.NaoSeAplica ? string.Empty : Enums.ResolucoesAnaliseGases()[analisesGases.First().Resolucao]);
                string equipamento = FormatadorRelatorio.TrataCampoDocumento(analisesGases.First().Equipamento);
                // The last argument hides engine speed when the parameter does not ask to show it.
                entrada.AnaliseGases = new AnaliseGases(resultado, resolucao, equipamento, !Parametro.Instancia.MostrarRotacaoAnaliseGasesCI);

                entrada.AnaliseGases.Combustiveis = new List<GeradorCIDominio.Combustivel>();
                // One fuel row per analysis, in the same GNV-then-CL order.
                foreach (InspecaoAnaliseGases analise in analisesGases)
                {
                    GeradorCIDominio.Combustivel combustivel = new GeradorCIDominio.Combustivel();
                    combustivel.Nome = (analise.Tipo == TipoAnaliseGases.NaoSeAplica ? string.Empty : Enums.TiposAnaliseGases()[analise.Tipo]);
                    // Missing idle or high speeds leave the cells empty; the other values are
                    // always printed.
                    combustivel.RotacaoMarchaLenta = (analise.RotacaoMarchaLenta.HasValue ? analise.RotacaoMarchaLenta.Value.ToString() : string.Empty);
                    combustivel.RotacaoMarchaAlta = (analise.RotacaoMarchaAlta.HasValue ? analise.RotacaoMarchaAlta.Value.ToString() : string.Empty);
                    combustivel.HCMarchaLenta = analise.HCMarchaLenta.ToString();
                    combustivel.HCMarchaAlta = analise.HCMarchaAlta.ToString();
                    combustivel.COcMarchaLenta = FormatadorRelatorio.FormataDecimal2Casa(analise.COMarchaLenta);
                    combustivel.COcMarchaAlta = FormatadorRelatorio.FormataDecimal2Casa(analise.COMarchaAlta);
                    combustivel.DiluicaoMarchaLenta = FormatadorRelatorio.FormataDecimal2Casa(analise.DiluicaoMarchaLenta);
                    combustivel.DiluicaoMarchaAlta = FormatadorRelatorio.FormataDecimal2Casa(analise.DiluicaoMarchaAlta);

                    entrada.AnaliseGases.Combustiveis.Add(combustivel);
                }
            }

            // Opacidade
            if (this._inspecao.Opacidade != null)
            {
                entrada.Opacidade = new Opacidade();
                entrada.Opacidade.EquipamentoOpacidade = FormatadorRelatorio.TrataCampoDocumento(this._inspecao.Opacidade.Equipamento);
                // NaoSeAplica leaves the resolution blank instead of looking it up.
                entrada.Opacidade.ResolucaoConama = (this._inspecao.Opacidade.Resolucao == ResolucaoOpacidade.NaoSeAplica ? string.Empty : Enums.ResolucoesOpacidade()[this._inspecao.Opacidade.Resolucao]);
                entrada.Opacidade.Medicao1 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao1);
                entrada.Opacidade.Medicao2 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao2);
                entrada.Opacidade.Medicao3 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao3);
                entrada.Opacidade.Medicao4 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao4);
                entrada.Opacidade.Medicao5 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao5);
                entrada.Opacidade.Medicao6 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao6);
                entrada.Opacidade.Medicao7 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao7);
                entrada.Opacidade.Medicao8 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao8);
                entrada.Opacidade.Medicao9 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao9);
                entrada.Opacidade.Medicao10 = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Medicao10);
                entrada.Opacidade.Media = FormatadorRelatorio.FormataDecimal(this._inspecao.Opacidade.Media);
                // The result is copied from the stored opacity test and not recalculated from the
                // ten readings.
                entrada.Opacidade.Resultado = this._inspecao.Opacidade.Resultado;
            }

            // Linha de inspeção mecanizada
            if (this._inspecao.LinhaMecanizada != null)
            {
                entrada.LinhaInspecaoMecanizada = new LinhaMecanizada();
                // Misalignment uses the signed integer format; most other values use the NA-aware
                // integer format.
                entrada.LinhaInspecaoMecanizada.Desalinhamento = FormatadorRelatorio.FormataInteiroSinal(this._inspecao.LinhaMecanizada.DesalinhamentoEixo1);
                entrada.LinhaInspecaoMecanizada.DesalinhamentoEixo2 = FormatadorRelatorio.FormataInteiroSinal(this._inspecao.LinhaMecanizada.DesalinhamentoEixo2);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioFreioServico2 = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioFreioServicoEixo2);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioFreioServico3 = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioFreioServicoEixo3);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioFreioServico4 = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioFreioServicoEixo4);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioFreioServico5 = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioFreioServicoEixo5);
                // The front-axle service brake imbalance uses the decimal format, unlike axles 2
                // to 5.
                entrada.LinhaInspecaoMecanizada.DesiquilibrioFreioServicoDianteiro = FormatadorRelatorio.FormataDecimal(this._inspecao.LinhaMecanizada.DesequilibrioFreioServicoEixo1);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioSuspensaoDianteiro = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioSuspensaoEixoDianteiro);
                entrada.LinhaInspecaoMecanizada.DesiquilibrioSuspensaoTraseiro = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.DesequilibrioSuspensaoEixoTraseiro);
                entrada.LinhaInspecaoMecanizada.EficienciaFreioEstacionamento = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.EficienciaFreioEstacionamento);
                entrada.LinhaInspecaoMecanizada.EficienciaFreioServico = FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.EficienciaFreioServico);
                // Each weight transfer index is shown as left/right, one pair per axle from 1 to
                // 5.
                entrada.LinhaInspecaoMecanizada.IndiceTransferenciaEixo1 = string.Format("{0}/{1}", FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixoDianteiroEsquerdo), FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixoDianteiroDireito));
                entrada.LinhaInspecaoMecanizada.IndiceTransferenciaEixo2 = string.Format("{0}/{1}", FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixoTraseiroEsquerdo), FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixoTraseiroDireito));
                entrada.LinhaInspecaoMecanizada.IndiceTransferenciaEixo3 = string.Format("{0}/{1}", FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo3Esquerdo), FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo3Direito));
                entrada.LinhaInspecaoMecanizada.IndiceTransferenciaEixo4 = string.Format("{0}/{1}", FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo4Esquerdo), FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo4Direito));
                entrada.LinhaInspecaoMecanizada.IndiceTransferenciaEixo5 = string.Format("{0}/{1}", FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo5Esquerdo), FormatadorRelatorio.FormataInteiroNA(this._inspecao.LinhaMecanizada.IndiceTransferenciaPesoEixo5Direito));
                entrada.LinhaInspecaoMecanizada.Resultado = this._inspecao.LinhaMecanizada.Resultado;
                // An absent tare leaves the cell empty.
                entrada.LinhaInspecaoMecanizada.Tara = (!this._inspecao.LinhaMecanizada.Tara.HasValue ? string.Empty : string.Format("{0}", this._inspecao.LinhaMecanizada.Tara));
            }

            // Frenômetro
            if (this._inspecao.Frenometro != null)
            {
                // This section is filled whenever measurements exist, but it is shown only if
                // SuprimirFrenometro, which also checks the vehicle type, is false.
                entrada.Frenometro = new Frenometro();
                entrada.Frenometro.EixoDianteiroPesoEstatico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoDianteiroPesoEstatico);
                entrada.Frenometro.EixoDianteiroPesoDinamico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoDianteiroPesoDinamico);
                entrada.Frenometro.EixoDianteiroForcaFrenagem = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoDianteiroForcaFrenagem);
                entrada.Frenometro.EixoDianteiroEficiencia = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoDianteiroEficiencia);
                entrada.Frenometro.EixoTraseiroPesoEstatico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoTraseiroPesoEstatico);
                entrada.Frenometro.EixoTraseiroPesoDinamico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoTraseiroPesoDinamico);
                entrada.Frenometro.EixoTraseiroForcaFrenagem = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoTraseiroForcaFrenagem);
                entrada.Frenometro.EixoTraseiroEficiencia = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.EixoTraseiroEficiencia);
                entrada.Frenometro.TotalPesoEstatico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.TotalPesoEstatico);
                entrada.Frenometro.TotalPesoDinamico = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.TotalPesoDinamico);
                entrada.Frenometro.TotalForcaFrenagem = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.TotalForcaFrenagem);
                entrada.Frenometro.TotalEficiencia = FormatadorRelatorio.FormataDecimal(this._inspecao.Frenometro.TotalEficiencia);
                // Pass requires total efficiency strictly above 35, so exactly 35 gives "<= 35%"
                // and REPROVADO. This verdict is computed here and does not affect Conforme.
                entrada.Frenometro.ParametroResultado = (this._inspecao.Frenometro.TotalEficiencia > 35 ? "> 35%" : "<= 35%");
                entrada.Frenometro.Resultado = (this._inspecao.Frenometro.TotalEficiencia > 35 ? "APROVADO" : "REPROVADO");
            }

            // Frenagem de motocicletas
            if (this._inspecao.FrenagemMotocicleta != null)
            {
                // All three readings and the mean are shown with one decimal place.
                string frenagem1 = FormatadorRelatorio.FormataDecimal1Casa(this._inspecao.FrenagemMotocicleta.Frenagem1);
                string frenagem2 = FormatadorRelatorio.FormataDecimal1Casa(this._inspecao.FrenagemMotocicleta.Frenagem2);
                string frenagem3 = FormatadorRelatorio.FormataDecimal1Casa(this._inspecao.FrenagemMotocicleta.Frenagem3);
                string media = FormatadorRelatorio.FormataDecimal1Casa(this._inspecao.FrenagemMotocicleta.Media);
                entrada.FrenagemMotocicleta = new FrenagemMotocicleta(frenagem1, frenagem2, frenagem3, media);
            }

            // Non-conformities are listed only on non-conforming reports.
            if (!this._inspecao.Conforme)
            {
                // Groups every test result by its item's group, one entry per group.
                var grupos = from it in this._inspecao.Todos
                    group it by it.Teste.Item.Grupo
                    into grupo
                    select grupo;

                if (grupos != null)
                {
                    foreach (var grupo in grupos)
                    {
                        // Finds the distinct items in this group: the join with all results
                        // repeats rows, but grouping by item and keeping the keys collapses the
                        // repeats.
                        var itens = from g in grupo
                            join t in this._inspecao.Todos on g.Teste.Item equals t.Teste.Item
                            select new {g, t}
                            into c
                            group c.g by c.g.Teste.Item into item select item.Key;

                        foreach (VistoriaPro.OIC.Negocio.ItemTeste item in itens)
                        {
                            // Tests are taken again from all results by item and group code, so
                            // each matching test is listed once per item.
                            var testes = from t in this._inspecao.Todos
                                where t.Teste.Item.Codigo == item.Codigo && t.Teste.Item.Grupo.Codigo == item.Grupo.Codigo
                                select new
                                {
                                    t.Teste.Defeito,
                                    t.Teste.Codigo,
                                    t.Observacao
                                };

                            // One non-conformity row per test, tagged with its group and item.
                            foreach (var teste in testes)
                            {
                                ItemInspecao inspecaoItem = new ItemInspecao();
                                inspecaoItem.GrupoId = grupo.Key.Codigo;
                                inspecaoItem.GrupoDescricao = grupo.Key.Nome;
                                inspecaoItem.GrupoItemId = item.Codigo;
                                inspecaoItem.GrupoItemDescricao = item.Nome;
                                inspecaoItem.TesteId = teste.Codigo;
                                string descricaoTeste = FormatadorRelatorio.TrataCampoDocumento(teste.Defeito);
                                // An observation is appended after ". Obs.: ", e.g. "Lanterna"
                                // with "quebrada" becomes "Lanterna. Obs.: quebrada".
                                if (!string.IsNullOrEmpty(teste.Observacao)) descricaoTeste = descricaoTeste + ". Obs.: " + teste.Observacao;
                                inspecaoItem.TesteDescricao = descricaoTeste;
                                entrada.Inconformidades.Add(inspecaoItem);
                            }
                        }
                    }
                }
            }

            // Always created, even with no checklist, so the count check below never sees null.
            entrada.Inspecao.ItensInspecionados = new List<GeradorCIDominio.GrupoTeste>();

            if (this._inspecao.TodosItensChecklist != null)
            {
                // Checklist results are grouped by item; each item becomes one GrupoTeste whose
                // code and name come from that item.
                var itensChecklist = from t in this._inspecao.TodosItensChecklist
                    group t by t.Teste.Item
                    into i
                    select new { Item = (i.Key), Testes = i };

                foreach (var i in itensChecklist)
                {
                    GeradorCIDominio.GrupoTeste grupo = new GeradorCIDominio.GrupoTeste();

                    grupo.CodGrupo = i.Item.Codigo;
                    grupo.NomeGrupo = i.Item.Nome;

                    grupo.Itens = new List<GeradorCIDominio.ItemTeste>();
                    // The group is added before its items are filled; the list is shared by
                    // reference, so the items added below still appear.
                    entrada.Inspecao.ItensInspecionados.Add(grupo);

                    foreach (InspecaoTeste teste in i.Testes)
                    {
                        string txtObservacao = string.Empty;

                        if (!string.IsNullOrEmpty(teste.Observacao))
                            txtObservacao = teste.Observacao;

                        GeradorCIDominio.ItemTeste item = new GeradorCIDominio.ItemTeste();
                        item.CodGrupo = grupo.CodGrupo;
                        item.NomeItem = teste.Teste.Descricao;
                        // The prefix is added only when there is an observation, so an item
                        // without one shows nothing extra.
                        item.Observacao = (!string.IsNullOrEmpty(txtObservacao) ? ". Obs.: " + txtObservacao : txtObservacao);
                        // The result code is turned into its short label through the
                        // SiglasResultadoTeste lookup.
                        item.Resultado = Enums.SiglasResultadoTeste()[teste.Resultado];
                        grupo.Itens.Add(item);
                    }
                }
            }
            // The checklist section is shown only when at least one item group was built.
            entrada.PropriedadesDocumento.ExibirItensInspecionados = entrada.Inspecao.ItensInspecionados != null && entrada.Inspecao.ItensInspecionados.Count > 0;

            // With no viewer, or one already disposed, the finished entry is discarded and nothing
            // is generated.
            if (this._rptCI != null && !this._rptCI.IsDisposed)
            {
                _gerador.Gerar(this._rptCI.LocalReport, entrada);
            }
        }

        /// <summary>
        /// True only when the vehicle type's name is exactly one of the three listed, using an
        /// ordinal, case-sensitive comparison; a missing type gives false.
        /// </summary>
        private bool PodeMostrarFrenometro()
        {
            if (this._inspecao.Veiculo.Tipo == null) return false;
            return (this._inspecao.Veiculo.Tipo.Nome == "Motocicleta" || this._inspecao.Veiculo.Tipo.Nome == "Motoneta" || this._inspecao.Veiculo.Tipo.Nome == "Ciclomotor");
        }

        /// <summary>
        /// Renders the viewer's current local report to PDF bytes and saves them under a name built
        /// from the result, CI number and plate.
        /// </summary>
        public static void Exportar(InspecaoCI inspecao, ReportViewer rpt, string caminho)
        {
            string tipo = (inspecao.Conforme ? "Relatório de Inspeção" : "Relatório de Inspeção - RNC");
            // Uses the plain NumeroCI field, or 0 when it has no value, not the formatted number
            // shown on the report.
            int numeroCI = (inspecao.NumeroCI ?? 0);
            // Falls back to the chassis when the plate is empty.
            string placa = (!string.IsNullOrEmpty(inspecao.Veiculo.Placa) ? inspecao.Veiculo.Placa.Valor : inspecao.Veiculo.Chassi);
            // E.g. a conforming inspection with CI 57 and plate ABC1D23 gives "Relatório de
            // Inspeção-57-ABC1D23.pdf".
            string nomeArquivo = string.Format("{0}-{1}-{2}.pdf", tipo, numeroCI, placa);

            // Joined with a single backslash, so a folder path that already ends in one produces a
            // doubled separator.
            string arquivo = caminho + "\\" + nomeArquivo;

            string mimeType;
            string encoding;
            string fileNameExtension;
            string[] streams;
            Warning[] warnings;
            // Renders the "PDF" format with no device settings; only the byte array is used
            // afterwards.
            byte[] bytes = rpt.LocalReport.Render("PDF", null, out mimeType, out encoding, out fileNameExtension, out streams, out warnings);
            // The target path and bytes are passed to Adobe.Exportar.
            Adobe.Exportar(arquivo, bytes);
        }
    }
}
