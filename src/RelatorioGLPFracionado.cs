/*
 * Turns one InspecaoGLPFracionado into the input data for one of three printed documents and then
 * hands that data to a generator. The constructor uses the print-type string to pick a fill
 * method. "GLP" fills _civ for the PDF inspection report, "GLP-CIV" fills _seloCiv and "GLP-CIPP"
 * fills _seloCipp for the seals. Each fill method writes only its own field, so the matching print
 * method only has data when the object was built with the same type string. GeraImpressao returns
 * PDF bytes, while GerarImpressaoCIV and GerarImpressaoCIPP render into FrenteCIV or FrenteCIPP
 * using margins from Parametro.Instancia.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using VistoriaPro.OIC.Negocio.Enums;
using VistoriaPro.OIC.Relatorios;
using UGC.Comum.Negocio.Dominio;
using GeradorCIV;
using GeradorCIV.Dominio;
using GeradorSeloGLPCIPPDominio;
using GeradorSeloGLPCIVDominio;
using GrupoTeste = GeradorCIV.Dominio.GrupoTeste;
using ItemTeste = GeradorCIV.Dominio.ItemTeste;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// Holds the inspection and the document data derived from it. All values are read from the
    /// inspection inside the constructor, so the print methods use what was computed at that
    /// moment.
    /// </summary>
    public class RelatorioGLPFracionado
    {
        #region Propriedades

        /// <summary>
        /// Source of every printed value, set once by the constructor.
        /// </summary>
        private readonly InspecaoGLPFracionado _inspecao;
        /// <summary>
        /// Viewer passed to the CIV seal generator; it must be assigned before GerarImpressaoCIV is
        /// called.
        /// </summary>
        public ReportViewer FrenteCIV { get; set; }
        /// <summary>
        /// Viewer passed to the CIPP seal generator; it must be assigned before GerarImpressaoCIPP
        /// is called.
        /// </summary>
        public ReportViewer FrenteCIPP { get; set; }

        /// <summary>
        /// Filled only by GeraDados (type "GLP"); it stays null for the other print types.
        /// </summary>
        EntradaCIV _civ;
        /// <summary>
        /// Filled only by GerarDadosCIV (type "GLP-CIV").
        /// </summary>
        EntradaSeloGLPCIV _seloCiv;
        /// <summary>
        /// Filled only by GerarDadosCIPP (type "GLP-CIPP").
        /// </summary>
        EntradaSeloGLPCIPP _seloCipp;

        #endregion

        #region Construtor

        /// <summary>
        /// The comparison is exact and case-sensitive. Any string other than the three handled ones
        /// fills nothing, which leaves all three data fields null.
        /// </summary>
        public RelatorioGLPFracionado(InspecaoGLPFracionado inspecao, string tipoImpressao = "GLP")
        {
            _inspecao = inspecao;
            if (tipoImpressao == "GLP")
                GeraDados();
            else if (tipoImpressao == "GLP-CIV")
                GerarDadosCIV();
            else if (tipoImpressao == "GLP-CIPP")
                GerarDadosCIPP();
        }

        #endregion

        #region Geração dos Relatórios CIV CIPP

        /// <summary>
        /// Reads Veiculo, its Especie and Marca, and PostoInspecao without null checks, so these
        /// must be present. The document number uses CNPJ when it is non-empty and falls back to
        /// CPF otherwise. The phone falls back from the landline to the mobile number. Inspector
        /// and technical lead print as "Nome - CREA", or as an empty string when absent.
        /// </summary>
        private void GerarDadosCIV()
        {
            // DataInspecaoFormatado is a zero-padded day, the first three letters of the current
            // culture's month abbreviation in upper case, and a two-digit year. For example, day 5
            // with abbreviation "mar" in 2024 gives "05/MAR/24". DataFabricacaoFormatado drops the
            // day, so the same date would give "MAR/24", or an empty string when there is no
            // manufacture date. The Substring calls need an abbreviation of at least three
            // characters. NumeroCertificado is empty when there is no CIV number.
            _seloCiv = new EntradaSeloGLPCIV
            {
                DataValidade = _inspecao.DataVencimento.ToString("dd/MM/yyyy"),
                DataInspecao = _inspecao.DataInspecao.ToString("dd/MM/yyyy"),
                CodigoInspecao = _inspecao.CodigoInspecao,
                CertificadoAnterior = _inspecao.NumeroLaudoAnterior,
                RelatorioInspecao = _inspecao.RelatorioNumeroInspecaoString,
                RazaoSocial_NomeProprietario = _inspecao.Proprietario,
                CNPJ_CPF = (!string.IsNullOrEmpty(_inspecao.CNPJ)) ? NumeroCNPJ.Formatar(_inspecao.CNPJ) : NumeroCPF.Formatar(_inspecao.CPF),
                NumeroChassi = _inspecao.Veiculo.Chassi,
                NumeroRenavam = _inspecao.RENAVAM,
                PlacaVeiculo = _inspecao.Veiculo.Placa,
                DataFabricacao = _inspecao.DataFabricacao.FormataData(),
                Fabricante = _inspecao.FabricanteNome,
                TipoEspecie = _inspecao.Veiculo.Especie.Nome,
                ModeloVeiculo = _inspecao.Veiculo.Marca.Nome,
                Nome_Assinatura_NumeroCreaInspetor = _inspecao.Inspetor != null ? string.Format("{0} - {1}", _inspecao.Inspetor.Nome, _inspecao.Inspetor.CREA) : "",
                Nome_Assinatura_NumeroCreaRespTecnico = _inspecao.ResponsavelTecnico != null ? string.Format("{0} - {1}", _inspecao.ResponsavelTecnico.Nome, _inspecao.ResponsavelTecnico.CREA) : "",
                PostoInspecao_Endereco = _inspecao.PostoInspecao.Logradouro,
                PostoInspecao_Cidade = _inspecao.PostoInspecao.Cidade,
                PostoInspecao_UF = _inspecao.PostoInspecao.UF,
                PostoInspecao_CEP = _inspecao.PostoInspecao.CEP,
                PostoInspecao_Telefone = !string.IsNullOrEmpty(_inspecao.PostoInspecao.TelefoneFixo) ? _inspecao.PostoInspecao.TelefoneFixo : _inspecao.PostoInspecao.TelefoneCelular,
                PostoInspecao_CNPJ = _inspecao.PostoInspecao.CNPJ,
                NumeroCertificado = _inspecao.NumeroCIV.HasValue ? _inspecao.NumeroCIV.Value.ToString() : "",
                DataInspecaoFormatado = _inspecao.DataInspecao.Day.ToString().PadLeft(2, '0') + "/" + _inspecao.DataInspecao.ToString("MMM").Substring(0, 3).ToUpper() + "/" + _inspecao.DataInspecao.Year.ToString().Substring(2, 2),
                DataFabricacaoFormatado = _inspecao.DataFabricacao.HasValue ? _inspecao.DataFabricacao.Value.ToString("MMM").Substring(0, 3).ToUpper() + "/" + _inspecao.DataFabricacao.Value.Year.ToString().Substring(2, 2) : ""
            };
        }

        /// <summary>
        /// Sends the CIV seal data to its generator with the left and top margins from the shared
        /// parameters, converted to double.
        /// </summary>
        public void GerarImpressaoCIV()
        {
            // Creates a new generator on each call, so no state carries over between prints.
            var gerador = new GeradorSeloGLPCIV.Gerador();
            gerador.Gerar(FrenteCIV, _seloCiv, (double)Parametro.Instancia.MargemEsquerdaGLP, (double)Parametro.Instancia.MargemSuperiorGLP);
        }

        /// <summary>
        /// Mirrors GerarDadosCIV field for field, with two differences. The certificate number
        /// comes from NumeroCIPP and falls back to "0" rather than an empty string. There are no
        /// abbreviated date fields.
        /// </summary>
        private void GerarDadosCIPP()
        {
            _seloCipp = new EntradaSeloGLPCIPP
            {
                DataValidade = _inspecao.DataVencimento.ToString("dd/MM/yyyy"),
                DataInspecao = _inspecao.DataInspecao.ToString("dd/MM/yyyy"),
                CodigoInspecao = _inspecao.CodigoInspecao,
                CertificadoAnterior = _inspecao.NumeroLaudoAnterior,
                RelatorioInspecao = _inspecao.RelatorioNumeroInspecaoString,
                RazaoSocial_NomeProprietario = _inspecao.Proprietario,
                CNPJ_CPF = (!string.IsNullOrEmpty(_inspecao.CNPJ)) ? NumeroCNPJ.Formatar(_inspecao.CNPJ) : NumeroCPF.Formatar(_inspecao.CPF),
                NumeroChassi = _inspecao.Veiculo.Chassi,
                NumeroRenavam = _inspecao.RENAVAM,
                PlacaVeiculo = _inspecao.Veiculo.Placa,
                DataFabricacao = _inspecao.DataFabricacao.FormataData(),
                Fabricante = _inspecao.FabricanteNome,
                TipoEspecie = _inspecao.Veiculo.Especie.Nome,
                ModeloVeiculo = _inspecao.Veiculo.Marca.Nome,
                Nome_Assinatura_NumeroCreaInspetor = _inspecao.Inspetor != null ? string.Format("{0} - {1}", _inspecao.Inspetor.Nome, _inspecao.Inspetor.CREA) : "",
                Nome_Assinatura_NumeroCreaRespTecnico = _inspecao.ResponsavelTecnico != null ? string.Format("{0} - {1}", _inspecao.ResponsavelTecnico.Nome, _inspecao.ResponsavelTecnico.CREA) : "",
                PostoInspecao_Endereco = _inspecao.PostoInspecao.Logradouro,
                PostoInspecao_Cidade = _inspecao.PostoInspecao.Cidade,
                PostoInspecao_UF = _inspecao.PostoInspecao.UF,
                PostoInspecao_CEP = _inspecao.PostoInspecao.CEP,
                PostoInspecao_Telefone = !string.IsNullOrEmpty(_inspecao.PostoInspecao.TelefoneFixo) ? _inspecao.PostoInspecao.TelefoneFixo : _inspecao.PostoInspecao.TelefoneCelular,
                PostoInspecao_CNPJ = _inspecao.PostoInspecao.CNPJ,
                NumeroCertificado = _inspecao.NumeroCIPP.HasValue ? _inspecao.NumeroCIPP.Value.ToString() : "0",

            };
        }

        /// <summary>
        /// Same flow as GerarImpressaoCIV, but for the CIPP seal and FrenteCIPP. It uses the same
        /// GLP margins.
        /// </summary>
        public void GerarImpressaoCIPP()
        {
            var gerador = new GeradorSeloGLPCIPP.Gerador();
            gerador.Gerar(FrenteCIPP, _seloCipp, (double)Parametro.Instancia.MargemEsquerdaGLP, (double)Parametro.Instancia.MargemSuperiorGLP);
        }

        #endregion

        #region Geração dos Relatórios CIV

        /// <summary>
        /// Fills the four report sections and then the nonconformity list for the "GLP" PDF report.
        /// The fields are assigned in order, and some later steps overwrite earlier ones (engine
        /// fields, photo flags, gas flag), so reordering changes the output.
        /// </summary>
        private void GeraDados()
        {
            // inicializa classes
            _civ = new EntradaCIV();
            // The section objects are created here, before any of their properties are assigned.
            _civ.DadosOIVA = new DadosOIVA();
            _civ.DadosProprietario = new DadosProprietario();
            _civ.DadosVeiculo = new DadosVeiculo();
            _civ.DadosInspecao = new DadosInspecao();


            // preenche dados da OIVA
            _civ.DadosOIVA.LogoOIVA = Parametro.Instancia.Logo.TrataImagem();
            // Issuer data comes from the shared Orgao.Instancia, not from the inspection.
            _civ.DadosOIVA.RazaoSocial = Orgao.Instancia.RazaoSocial;
            _civ.DadosOIVA.CNPJ = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            _civ.DadosOIVA.Endereco = Orgao.Instancia.Endereco;
            _civ.DadosOIVA.Municipio = Orgao.Instancia.Municipio.Nome;
            _civ.DadosOIVA.UF = Orgao.Instancia.Municipio.UF.Sigla;
            _civ.DadosOIVA.CEP = NumeroCEP.Formatar(Orgao.Instancia.CEP);
            _civ.DadosOIVA.Telefone = NumeroTelefone.Formatar(Orgao.Instancia.Telefone);
            _civ.DadosOIVA.Email = Orgao.Instancia.Email.TrataCampoDocumento();
            // Pads the number to four digits, so 27 becomes "0027". A missing number becomes an
            // empty string before the ND treatment.
            _civ.DadosOIVA.NumeroOIAIV = (Orgao.Instancia.NumeroOIAIV.HasValue ? Orgao.Instancia.NumeroOIAIV.Value.ToString().PadLeft(4, '0') : string.Empty).TrataCampoDocumentoND();

            // preenche dados do proprietário
            _civ.DadosProprietario.Nome = _inspecao.Proprietario.TrataCampoDocumentoND();
            _civ.DadosProprietario.Endereco = _inspecao.Endereco.TrataCampoDocumentoND();
            _civ.DadosProprietario.Municipio = _inspecao.Municipio.TrataCampoDocumentoND();
            // A missing state prints as "ND".
            _civ.DadosProprietario.UF = _inspecao.UF == null ? "ND" : _inspecao.UF.Sigla;
            // A blank CEP is printed as an empty string and skips the formatter entirely.
            _civ.DadosProprietario.CEP = !string.IsNullOrWhiteSpace(_inspecao.CEP) ? NumeroCEP.Formatar(_inspecao.CEP).TrataCampoDocumentoND() : "";
            _civ.DadosProprietario.Telefone = NumeroTelefone.Formatar(_inspecao.Telefone).TrataCampoDocumentoND();
            _civ.DadosProprietario.Fax = NumeroTelefone.Formatar(_inspecao.Fax).TrataCampoDocumentoND();
            _civ.DadosProprietario.Email = _inspecao.Email.TrataCampoDocumentoND();
            // Here CPF wins when it validates, and CNPJ is used otherwise. This is the opposite
            // priority to the seal methods, which prefer CNPJ whenever it is non-empty.
            _civ.DadosProprietario.CPF_CNPJ = NumeroCPF.Validar(_inspecao.CPF) ? NumeroCPF.Formatar(_inspecao.CPF) : NumeroCNPJ.Formatar(_inspecao.CNPJ);

            // preenche dados do veículo
            _civ.DadosVeiculo.AnoFabricacao = _inspecao.Veiculo.AnoFabricacao.ToString();
            _civ.DadosVeiculo.AnoModelo = _inspecao.Veiculo.AnoModelo.ToString();
            // A body type with code 0 is treated like no body type and prints empty.
            _civ.DadosVeiculo.Carrocaria = _inspecao.Veiculo.Carrocaria == null || _inspecao.Veiculo.Carrocaria.Codigo == 0 ? string.Empty : _inspecao.Veiculo.Carrocaria.Nome;
            _civ.DadosVeiculo.Chassi = _inspecao.Veiculo.Chassi.TrataCampoDocumentoND();
            // Always appends the unit, so 1600 gives "1600cc". This value may be replaced by "NA"
            // further down.
            _civ.DadosVeiculo.Cilindradas = _inspecao.Veiculo.Cilindradas + "cc";
            // Zero means "not informed" and prints "ND"; any other value prints followed by "t".
            // The same rule applies to Lotacao, PBT and Tara.
            _civ.DadosVeiculo.CMT = _inspecao.Veiculo.CMT == 0 ? "ND" : _inspecao.Veiculo.CMT + "t";
            _civ.DadosVeiculo.Combustivel = _inspecao.Veiculo.Combustivel == null ? "ND" : _inspecao.Veiculo.Combustivel.Nome;
            _civ.DadosVeiculo.Cor = _inspecao.Veiculo.Cor == null ? "ND" : _inspecao.Veiculo.Cor.Nome;
            _civ.DadosVeiculo.Especie = _inspecao.Veiculo.Especie == null ? "ND" : _inspecao.Veiculo.Especie.Nome;
            _civ.DadosVeiculo.Lotacao = _inspecao.Veiculo.CapacidadeCarga == 0 ? "ND" : _inspecao.Veiculo.CapacidadeCarga + "t";
            _civ.DadosVeiculo.MarcaModelo = _inspecao.Veiculo.Marca == null ? "ND" : _inspecao.Veiculo.Marca.Nome;
            _civ.DadosVeiculo.PBT = _inspecao.Veiculo.PBT == 0 ? "ND" : _inspecao.Veiculo.PBT + "t";
            // Uses Placa.Valor when there is a plate. Without one, it shows "NF " plus the invoice
            // number, or "SEM PLACA" when that number is also empty.
            _civ.DadosVeiculo.Placa = !string.IsNullOrEmpty(_inspecao.Veiculo.Placa) ? _inspecao.Veiculo.Placa.Valor : (string.IsNullOrEmpty(_inspecao.Veiculo.NumeroNF) ? "SEM PLACA" : "NF " + _inspecao.Veiculo.NumeroNF);
            _civ.DadosVeiculo.Potencia = _inspecao.Veiculo.Potencia + "cv";
            _civ.DadosVeiculo.Tara = _inspecao.Veiculo.Tara == 0 ? "ND" : _inspecao.Veiculo.Tara + "t";
            _civ.DadosVeiculo.Tipo = _inspecao.Veiculo.Tipo == null ? "ND" : _inspecao.Veiculo.Tipo.Nome;

            // When the type's group does not validate the engine, the engine fields set above are
            // replaced with "NA". This requires Tipo.Grupo to be non-null whenever Tipo is set.
            if (_inspecao.Veiculo.Tipo != null && !_inspecao.Veiculo.Tipo.Grupo.ValidaMotor)
            {
                _civ.DadosVeiculo.Combustivel = "NA";
                _civ.DadosVeiculo.Potencia = "NA";
                _civ.DadosVeiculo.Cilindradas = "NA";
                _civ.DadosVeiculo.CMT = "NA";
            }

            // preenche dados da inspeção
            const string stringBase = "********************-";
            // Builds a filler made of ten copies of the base segment. It is appended after the
            // technical regulation, separated by a space.
            var caracteres = new StringBuilder();
            for (var i = 0; i < 10; i++) caracteres.Append(stringBase);

            var asteriscos = caracteres.ToString();
            var rgtec = string.Empty;

            // Without an accreditation scope, the field holds only a leading space followed by the
            // filler.
            if (_inspecao.EscopoAcreditacao != null) rgtec = _inspecao.EscopoAcreditacao.RegulamentoTecnico;

            rgtec = rgtec + " " + asteriscos;

            // A number is printed only when the inspection has that document type and a number;
            // otherwise the field is empty. The same applies to CIV below.
            _civ.DadosInspecao.CIPP = _inspecao.TipoCIPP && _inspecao.NumeroCIPP.HasValue ? _inspecao.NumeroCIPP.Value.ToString() : string.Empty;
            _civ.DadosInspecao.CIV = _inspecao.TipoCIV && _inspecao.NumeroCIV.HasValue ? _inspecao.NumeroCIV.Value.ToString() : string.Empty;
            _civ.DadosInspecao.Codigo = _inspecao.RelatorioNumeroInspecaoString;
            // A missing person prints as a single space rather than an empty string. The same
            // applies to the other inspector and technical lead fields.
            _civ.DadosInspecao.CREAInspetor = _inspecao.Inspetor == null ? " " : _inspecao.Inspetor.CREA;
            _civ.DadosInspecao.CREAResponsavelTecnico = _inspecao.ResponsavelTecnico == null ? " " : _inspecao.ResponsavelTecnico.CREA;
            // With the abbreviated-month flag on, a date prints like "05/MAR/2024" (month text
            // from the current culture). With it off, it prints as the culture's short date.
            _civ.DadosInspecao.DataEmissao = Parametro.Instancia.ExibirMesAbreviadoCIVCIPP ?
            _inspecao.DataEmissao.ToString("dd/MMM/yyyy").ToUpper() : _inspecao.DataEmissao.ToShortDateString();

            _civ.DadosInspecao.DataInspecao = Parametro.Instancia.ExibirMesAbreviadoCIVCIPP ?
              _inspecao.DataInspecao.ToString("dd/MMM/yyyy").ToUpper() : _inspecao.DataInspecao.ToShortDateString();


            // Two flags give four formats. With the day shown: "05/MAR/2024" or "05/03/2024".
            // Without the day: "MAR/2024" or "03/2024".
            _civ.DadosInspecao.DataVencimento = Parametro.Instancia.MostrarDiaDataVencimentoCIVCIPP ?
                Parametro.Instancia.ExibirMesAbreviadoCIVCIPP ? _inspecao.DataVencimento.ToString("dd/MMM/yyyy").ToUpper() : _inspecao.DataVencimento.ToString("dd/MM/yyyy") :
                Parametro.Instancia.ExibirMesAbreviadoCIVCIPP ? _inspecao.DataVencimento.ToString("MMM/yyyy").ToUpper() : _inspecao.DataVencimento.ToString("MM/yyyy");


            // The "Decalque Chassi" placeholder is dropped only when chassis photos are enabled
            // and a photo whose type name matches "chassi" in any letter case exists. The lookup
            // assumes TipoFoto.Nome is non-null.
            _civ.DadosInspecao.DecalqueChassi = Parametro.Instancia.MostrarFotoChassiVersoCIV && _inspecao.Fotos.Any(w => w.TipoFoto != null && w.TipoFoto.Nome.ToLower() == "chassi") ? string.Empty : "Decalque Chassi";
            // Equipment is shown only for CIPP inspections; otherwise it prints "ND".
            _civ.DadosInspecao.Equipamento = _inspecao.TipoCIPP && _inspecao.TipoEquipamento != null ? _inspecao.TipoEquipamento.Nome.TrataCampoDocumentoND() : "ND";
            _civ.DadosInspecao.EscopoAcreditacao = rgtec;
            _civ.DadosInspecao.Inspetor = _inspecao.Inspetor == null ? " " : _inspecao.Inspetor.Nome;
            // Merges the invoice and work-order numbers into one line, each with the ND treatment.
            _civ.DadosInspecao.NotaFiscal = string.Format("Nº NF: {0} / Nº OS: {1}", _inspecao.NumeroNF.TrataCampoDocumentoND(), _inspecao.NumeroOS.TrataCampoDocumentoND());
            _civ.DadosInspecao.NumeracaoEspecial = _inspecao.NumeracaoEspecial.TrataCampoDocumentoND();
            _civ.DadosInspecao.NumeroOS = _inspecao.NumeroOS.TrataCampoDocumentoND();
            _civ.DadosInspecao.Observacoes = _inspecao.Observacao.TrataCampoDocumentoND();
            _civ.DadosInspecao.Procedimentos = _inspecao.Procedimentos.TrataCampoDocumento();
            _civ.DadosInspecao.ResponsavelTecnico = _inspecao.ResponsavelTecnico == null ? " " : _inspecao.ResponsavelTecnico.Nome;
            _civ.DadosInspecao.TipoCIPP = _inspecao.TipoCIPP;
            _civ.DadosInspecao.TipoCIV = _inspecao.TipoCIV;
            _civ.DadosInspecao.TipoInspecao = string.Empty;
            _civ.DadosInspecao.OrigemGLP = true;

            // Photos default to empty arrays with suppression on. This way the report always
            // receives non-null arrays, even when both photo flags are off.
            _civ.DadosInspecao.FotoChassi = new byte[0];
            _civ.DadosInspecao.FotoDianteira = new byte[0];
            _civ.DadosInspecao.FotoTraseira = new byte[0];
            _civ.DadosInspecao.SuprimirFotos = true;

            if (Parametro.Instancia.MostrarFotoVersoCIV)
            {
                _civ.DadosInspecao.FotoTraseira = _inspecao.ObterFoto("traseira");
                _civ.DadosInspecao.FotoDianteira = _inspecao.ObterFoto("dianteira");
                // Only the front and rear photos can turn suppression off, when at least one of
                // them has bytes. The chassis photo loaded below never changes SuprimirFotos.
                if (_civ.DadosInspecao.FotoTraseira.Length != 0 || _civ.DadosInspecao.FotoDianteira.Length != 0) _civ.DadosInspecao.SuprimirFotos = false;
            }

            if (Parametro.Instancia.MostrarFotoChassiVersoCIV)
            {
                _civ.DadosInspecao.FotoChassi = _inspecao.ObterFoto("chassi");
            }

            // Reinspections are hidden unless the shared parameter asks to show them.
            _civ.DadosInspecao.SuprimirReinspecoes = !Parametro.Instancia.MostrarReinspecaoRNCCI;

            // The stored integer code is cast directly to the enum, with no range check.
            _civ.DadosInspecao.TabelaReinspecao = (TabelaReinspecao)Parametro.Instancia.CodTabelaReinspecaoCI;

            // preenche dados da opacidade
            if (_inspecao.Opacidade != null)
            {
                // The ten measurements, maximum and mean are copied one by one through
                // FormataDecimal. The resolution and result are taken from the inspection's
                // opacity record, and the resolution text comes from the Enums lookup.
                _civ.DadosInspecao.Opacidade = new Opacidade();
                _civ.DadosInspecao.Opacidade.Madeicao1 = _inspecao.Opacidade.Medicao1.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao2 = _inspecao.Opacidade.Medicao2.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao3 = _inspecao.Opacidade.Medicao3.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao4 = _inspecao.Opacidade.Medicao4.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao5 = _inspecao.Opacidade.Medicao5.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao6 = _inspecao.Opacidade.Medicao6.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao7 = _inspecao.Opacidade.Medicao7.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao8 = _inspecao.Opacidade.Medicao8.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao9 = _inspecao.Opacidade.Medicao9.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Madeicao10 = _inspecao.Opacidade.Medicao10.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Maximo = _inspecao.Opacidade.Maximo.FormataDecimal();
                _civ.DadosInspecao.Opacidade.Media = _inspecao.Opacidade.Media.FormataDecimal();
                _civ.DadosInspecao.Opacidade.PrimeiraMedicaoMedia = _inspecao.Opacidade.PrimeiraMedicao.ToString();
                _civ.DadosInspecao.Opacidade.Resolucao = Enums.ResolucoesOpacidade()[_inspecao.Opacidade.Resolucao];
                _civ.DadosInspecao.Opacidade.Resultado = _inspecao.Opacidade.Resultado;

                _civ.DadosInspecao.ContemOpacidade = true;
            }
            else
            {
                // Without an opacity record, the Opacidade object is not created and only the flag
                // is set.
                _civ.DadosInspecao.ContemOpacidade = false;
            }

            // preenche dados da(s) análise(s) de gases
            if (_inspecao.AnaliseGasesCL != null || _inspecao.AnaliseGasesGNV != null)
            {
                // The list is created only when at least one analysis exists; otherwise
                // AnalisesGases is not assigned here. The CL entry is added before the GNV entry,
                // which fixes their order.
                _civ.DadosInspecao.AnalisesGases = new List<AnaliseGases>();
                if (_inspecao.AnaliseGasesCL != null)
                {
                    // The entry is added to the list before its fields are filled. This works
                    // because the list holds the same object that is filled next.
                    var analiseGases = new AnaliseGases();
                    _civ.DadosInspecao.AnalisesGases.Add(analiseGases);

                    analiseGases.Combustivel = Enums.TiposAnaliseGases()[_inspecao.AnaliseGasesCL.Tipo];
                    analiseGases.COc2500RPM = _inspecao.AnaliseGasesCL.COMarchaAlta.FormataDecimal();
                    analiseGases.COcMarchaLenta = _inspecao.AnaliseGasesCL.COMarchaLenta.FormataDecimal();
                    analiseGases.Diluicao2500RPM = _inspecao.AnaliseGasesCL.DiluicaoMarchaAlta.FormataDecimal();
                    analiseGases.DiluicaoMarchaLenta = _inspecao.AnaliseGasesCL.DiluicaoMarchaLenta.FormataDecimal();
                    analiseGases.HCC2500RPM = _inspecao.AnaliseGasesCL.HCMarchaAlta.ToString();
                    analiseGases.HCCMarchalenta = _inspecao.AnaliseGasesCL.HCMarchaLenta.ToString();
                    _civ.DadosInspecao.ContemAnaliseGases = true;
                }

                if (_inspecao.AnaliseGasesGNV != null)
                {
                    var analiseGases = new AnaliseGases();
                    _civ.DadosInspecao.AnalisesGases.Add(analiseGases);

                    // Same field mapping as the CL block, read from the GNV analysis.
                    analiseGases.Combustivel = Enums.TiposAnaliseGases()[_inspecao.AnaliseGasesGNV.Tipo];
                    analiseGases.COc2500RPM = _inspecao.AnaliseGasesGNV.COMarchaAlta.FormataDecimal();
                    analiseGases.COcMarchaLenta = _inspecao.AnaliseGasesGNV.COMarchaLenta.FormataDecimal();
                    analiseGases.Diluicao2500RPM = _inspecao.AnaliseGasesGNV.DiluicaoMarchaAlta.FormataDecimal();
                    analiseGases.DiluicaoMarchaLenta = _inspecao.AnaliseGasesGNV.DiluicaoMarchaLenta.FormataDecimal();
                    analiseGases.HCC2500RPM = _inspecao.AnaliseGasesGNV.HCMarchaAlta.ToString();
                    analiseGases.HCCMarchalenta = _inspecao.AnaliseGasesGNV.HCMarchaLenta.ToString();
                    _civ.DadosInspecao.ContemAnaliseGases = true;
                }

                // This resets the flag when only a CL analysis exists. As a result,
                // ContemAnaliseGases ends true only when a GNV analysis is present, although a
                // CL-only inspection still gets its list entry.
                if (_inspecao.AnaliseGasesGNV == null && _inspecao.AnaliseGasesCL != null)
                {
                    _civ.DadosInspecao.ContemAnaliseGases = false;
                }
            }

            // adicionar itens inspecionados e não conformidades
            _civ.DadosInspecao.ItensInspecionados = new List<GrupoTeste>();
            // DadosRNC is not created in this method, so it must already exist on a new
            // EntradaCIV.
            _civ.DadosRNC.Inconformidades = new List<GrupoTeste>();
            if (_inspecao.Todos != null)
            {
                var grupos = _inspecao.Todos.GroupBy(t => t.Teste.Item).Select(g => new { Item = g.Key, Testes = g });
                foreach (var grupoTeste in grupos)
                {
                    // Every group is added to ItensInspecionados, even if all of its tests passed.
                    var grupo = new GrupoTeste();
                    grupo.CodGrupo = grupoTeste.Item.Codigo;
                    grupo.NomeGrupo = grupoTeste.Item.Nome;
                    grupo.Itens = new List<ItemTeste>();
                    _civ.DadosInspecao.ItensInspecionados.Add(grupo);

                    // A second group with the same code and name collects only failed tests. It is
                    // added to Inconformidades only when its first failure is found.
                    var grupoInc = new GrupoTeste();
                    grupoInc.CodGrupo = grupoTeste.Item.Codigo;
                    grupoInc.NomeGrupo = grupoTeste.Item.Nome;
                    grupoInc.Itens = new List<ItemTeste>();
                    foreach (var teste in grupoTeste.Testes)
                    {
                        var observacao = string.Empty;
                        if (!string.IsNullOrEmpty(teste.Observacao))
                        {
                            observacao = teste.Observacao;
                        }

                        // adiciona em ItensInspecionados
                        var item = new ItemTeste();
                        item.CodGrupo = grupo.CodGrupo;
                        item.NomeItem = teste.Teste.Descricao;
                        // The inspected item gets its note prefixed, so "trinca" becomes ". Obs.:
                        // trinca". The nonconformity item below keeps the note without the prefix.
                        item.Observacao = !string.IsNullOrEmpty(observacao) ? ". Obs.: " + observacao : observacao;
                        // The result is shown as its short code from the Enums lookup.
                        item.Resultado = Enums.SiglasResultadoTeste()[teste.Resultado];
                        grupo.Itens.Add(item);

                        // adiciona em Inconformidades
                        if (teste.Resultado == ResultadoTeste.Reprovado)
                        {
                            // This check keeps a group from being added twice when several of its
                            // tests fail. Later failures just append to the same grupoInc.
                            if (_civ.DadosRNC.Inconformidades.All(x => x.CodGrupo != grupoInc.CodGrupo))
                            {
                                _civ.DadosRNC.Inconformidades.Add(grupoInc);
                            }

                            var itemInc = new ItemTeste();
                            itemInc.CodGrupo = grupo.CodGrupo;
                            itemInc.NomeItem = teste.Teste.Descricao;
                            itemInc.Observacao = observacao;
                            itemInc.Resultado = Enums.SiglasResultadoTeste()[teste.Resultado];

                            grupoInc.Itens.Add(itemInc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Requires an object built with type "GLP". It creates a new CIV generator and returns the
        /// PDF bytes it produces from _civ.
        /// </summary>
        public byte[] GeraImpressao()
        {
            var gerador = new GeradorCIV.Gerador();
            return gerador.GerarPDF_RelInspecao(_civ);
        }

        #endregion

    }
}
