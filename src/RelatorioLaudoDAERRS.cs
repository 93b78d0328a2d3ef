/*
 * Builds the DAERRS inspection report as soon as the object is constructed: the constructor stores
 * the inspection and the viewer and then calls GeraDados. GeraDados maps the issuing body's
 * singleton data, the inspection, the vehicle, its photos, tests, characteristics and owner into
 * the GeradorDAERRSDominio types. It wraps them in one EntradaDAERRS and passes that to Gerador,
 * which fills the viewer's LocalReport.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Negocio;
using GeradorDAERRS;
using GeradorDAERRSDominio;
using UGC.Comum.Negocio.Dominio;
using InspecaoTeste = GeradorDAERRSDominio.InspecaoTeste;

namespace VistoriaPro.OIC.Relatorios
{
    /// <summary>
    /// Classe que representa o relatório do laudo da DAERRS
    /// </summary>
    public class RelatorioLaudoDAERRS
    {
        /// <summary>
        /// Source of every report field; only read, never changed here.
        /// </summary>
        private readonly InspecaoLaudoDAERRS _inspecao;
        /// <summary>
        /// Target viewer; may be null or disposed, in which case no report is generated.
        /// </summary>
        private readonly ReportViewer _viewerCertificado;

        /// <summary>
        /// Construtor do relatório de vistoria
        /// </summary>
        /// <param name="inspecao">Objeto contendo os dados da inspeção</param>
        /// <param name="rptViewer">Objeto contendo o ReportViewer a ser preenchido</param>
        public RelatorioLaudoDAERRS(InspecaoLaudoDAERRS inspecao, ReportViewer rptViewer)
        {
            _inspecao = inspecao;
            _viewerCertificado = rptViewer;

            // Runs the whole mapping and report generation during construction, so both fields
            // must already be assigned.
            GeraDados();
        }

        /// <summary>
        /// Reads Parametro.Instancia and Orgao.Instancia for the issuer header and everything else
        /// from _inspecao, then renders only if the viewer is usable.
        /// </summary>
        private void GeraDados()
        {
            // The address complement joins formatted CEP, municipality name and state code with "
            // - " separators.
            var organismo = new Organismo
            {
                LogoOrganismo = Parametro.Instancia.Logo.TrataImagem(),
                NomeOrganismo = Orgao.Instancia.NomeFantasia,
                CNPJOrganismo = NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ),
                EnderecoOrganismo = Orgao.Instancia.Endereco,
                ComplementoEnderecoOrganismo = string.Format("{0} - {1} - {2}", NumeroCEP.Formatar(Orgao.Instancia.CEP),
                                                              Orgao.Instancia.Municipio.Nome, Orgao.Instancia.Municipio.UF.Sigla),
                TelefoneOrganismo = Orgao.Instancia.Telefone
            };

            // The certificate number pads NumeroLaudo to 9 digits and DigitoVerificador to 2, then
            // appends the emission year. For example, laudo 1234 with digit 7 gives "000001234-07
            // / " followed by DataEmissao.Year. A missing Responsavel yields empty engineer name
            // and CREA.
            var inspecaoLaudoDAERRS = new GeradorDAERRSDominio.Inspecao
            {
                NumeroCertificado =
                    string.Format("{0}-{1} / {2}", _inspecao.NumeroLaudo.ToString().PadLeft(9, '0'),
                                  _inspecao.DigitoVerificador.ToString().PadLeft(2, '0'), _inspecao.DataEmissao.Year),
                InformacoesAdicionais = _inspecao.InformacoesAdicionais.TrataCampoDocumento(),
                NomeEngenheiro = _inspecao.Responsavel == null ? string.Empty : _inspecao.Responsavel.Nome,
                CREAEngenheiro = _inspecao.Responsavel == null ? string.Empty : _inspecao.Responsavel.CREA,
                CREA_ART_Multipla = _inspecao.NumeroCREAARTMultipla.TrataCampoDocumento(),
                NotaFiscal = _inspecao.NumeroNF.TrataCampoDocumento(),
                DataInspecao = _inspecao.DataInspecao.ToString("dd/MM/yyyy HH:mm:ss"),
                DataEmissao = _inspecao.DataEmissao.ToString("dd/MM/yyyy HH:mm:ss"),
                DataValidade = _inspecao.DataVencimento.ToString("dd/MM/yyyy"),
                Observacao = _inspecao.Observacao.TrataCampoDocumento()
            };

            // Each name-based field falls back to an empty string when the vehicle or that
            // sub-object is null, so this block works without a vehicle.
            var veiculo = new GeradorDAERRSDominio.Veiculo
            {
                EspecieVeiculo = (_inspecao.Veiculo != null && _inspecao.Veiculo.Especie != null) ? _inspecao.Veiculo.Especie.Nome : string.Empty,
                Carrocaria = (_inspecao.Veiculo != null && _inspecao.Veiculo.Carrocaria != null) ? _inspecao.Veiculo.Carrocaria.Nome : string.Empty,
                TipoVeiculo = (_inspecao.Veiculo != null && _inspecao.Veiculo.Tipo != null) ? _inspecao.Veiculo.Tipo.Nome : string.Empty,
                RegistroDAERRS = _inspecao.RegistroDAERRS.TrataCampoDocumento(),
                NumeroFrota = _inspecao.NumeroFrota.TrataCampoDocumento(),
                MarcaModelo = (_inspecao.Veiculo != null && _inspecao.Veiculo.Marca != null) ? _inspecao.Veiculo.Marca.Nome : string.Empty,
                Cor = (_inspecao.Veiculo != null && _inspecao.Veiculo.Cor != null) ? _inspecao.Veiculo.Cor.Nome : string.Empty
            };

            // Year, plate, chassis, fuel, power, displacement, weights and seating are filled only
            // when a vehicle exists; otherwise these properties stay unset.
            if(_inspecao.Veiculo != null)
            {
                veiculo.AnoFabricacao = _inspecao.Veiculo.AnoFabricacao.ToString();
                veiculo.AnoModeo = _inspecao.Veiculo.AnoModelo.ToString();
                veiculo.Placa = (_inspecao.Veiculo != null && !string.IsNullOrEmpty(_inspecao.Veiculo.Placa)) ? _inspecao.Veiculo.Placa.Valor : string.Empty;
                veiculo.Chassi = _inspecao.Veiculo.Chassi.TrataCampoDocumento();
                veiculo.Combustivel = (_inspecao.Veiculo != null && _inspecao.Veiculo.Combustivel != null) ? _inspecao.Veiculo.Combustivel.Nome : string.Empty;
                veiculo.Potencia = _inspecao.Veiculo.Potencia.ToString();
                veiculo.Cilindradas = _inspecao.Veiculo.Cilindradas.ToString();
                veiculo.Tara = _inspecao.Veiculo.Tara.TrataCampoDocumento();
                veiculo.CMT = _inspecao.Veiculo.CMT.TrataCampoDocumento();
                veiculo.PBT = _inspecao.Veiculo.PBT.TrataCampoDocumento();
                veiculo.Lotacao = _inspecao.Veiculo.CapacidadePassageiros.ToString();
            }

            // Photos are looked up by label, and the "Lateral" photo is placed in FotoDigital.
            var veiculoFotos = new VeiculoFotos
            {
                FotoDianteira = _inspecao.ObterFoto("Dianteira"),
                FotoTraseira = _inspecao.ObterFoto("Traseira"),
                FotoPanoramica = _inspecao.ObterFoto("Panorâmica"),
                FotoDigital = _inspecao.ObterFoto("Lateral"),
                FotoAdicional = _inspecao.ObterFoto("Adicional")
            };

            var listaInspecaoTeste = new List<InspecaoTeste>();

            // Only the first test group is used, and only when the list is non-null and its first
            // entry is non-null.
            if (_inspecao.GruposTestes != null && _inspecao.GruposTestes.FirstOrDefault() != null)
            {
                // Flattens items and their tests into one row per test, ordered by item code and
                // then by test code, with the item's code and name repeated on each row.
                foreach (var itemTeste in _inspecao.GruposTestes[0].Itens.OrderBy(x => x.Codigo))
                    foreach (var itens in itemTeste.Testes.OrderBy(x => x.Codigo))
                        listaInspecaoTeste.Add(new InspecaoTeste
                        {
                            CodGrupo = itemTeste.Codigo,
                            NomeGrupo = itemTeste.Nome,
                            NomeTeste = itens.Descricao,
                            CodTeste = itens.Codigo
                        });
            }

            var listaCaracteristicas = new List<VeiculoCaracteristicas>();

            if (_inspecao.Caracteristicas != null)
            {
                // Each characteristic becomes one text line ordered by code, e.g. code 3, "Eixo",
                // "Duplo" gives "3) Eixo: Duplo;".
                var listaRetorno = _inspecao.Caracteristicas.OrderBy(x => x.Codigo)
                       .Select(item => string.Format("{0}) {1}: {2};", item.Codigo, item.Caracteristica, item.Detalhe));

                listaCaracteristicas.AddRange(listaRetorno.Select(carac => new VeiculoCaracteristicas { Descricao = carac }));
            }

            // Both documents are formatted up front; the choice between them follows.
            var cpfProp = NumeroCPF.Formatar(_inspecao.CPF);
            var cnpjProp = NumeroCNPJ.Formatar(_inspecao.CNPJ);

            // The CNPJ is shown unless it is null or empty, in which case the formatted CPF is
            // used.
            var veiculoProprietario = new VeiculoProprietario
            {
                NomeProprietario = _inspecao.Proprietario.TrataCampoDocumento(),
                CPF_CNPJ_Proprietario = (string.IsNullOrEmpty(_inspecao.CNPJ)) ? cpfProp : cnpjProp
            };

            // Collects all sections into the single input object the generator expects; lists may
            // be empty but are never null.
            var entradaDAERRS = new EntradaDAERRS
            {
                Inspecao = inspecaoLaudoDAERRS,
                InspecaoTeste = listaInspecaoTeste,
                Organismo = organismo,
                Veiculo = veiculo,
                VeiculoCaracteristicas = listaCaracteristicas,
                VeiculoFotos = veiculoFotos,
                VeiculoProprietario = veiculoProprietario
            };

            // Skipping a null or disposed viewer leaves the mapped data unused and raises nothing.
            if (_viewerCertificado != null && !_viewerCertificado.IsDisposed)
            {
                var gerador = new Gerador();
                // Writes the assembled data into the viewer's LocalReport.
                gerador.GerarDAERRS(_viewerCertificado.LocalReport, entradaDAERRS);
            }
        }
    }
}
