/*
 * Turns one inspection record into a report document and writes it out as HTML through
 * GeradorLaudoSiscsvNovoHtml.GeradorHtml. All the work runs inside the constructor, which calls
 * GeraDadosSerpro once. That method copies the inspection into an EntradaLaudoSISCSVNovo section
 * by section: header, owner, vehicle, original vehicle, photos, axle measurements, specific data,
 * technician, scopes, grouped test items and footer. It then stores the path of the generated HTML
 * in CpsvHtmlPath. The inspection and the output folder are only read, and the instance has no
 * other state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VistoriaPro.OIC.Negocio;
using UGC.Comum.Negocio.Dominio;
using System.Drawing;
using System.IO;
using GeradorLaudoSiscsvNovoHtml;
using VistoriaPro.OIC.Uteis;
using VistoriaPro.OIC.Uteis.exception;

namespace VistoriaPro.OIC.Relatorios
{
    public class RelatorioCSVNovo
    {
        /// <summary>
        /// Source inspection that every section of the report is read from.
        /// </summary>
        readonly VistoriaPro.OIC.Negocio.InspecaoCSVSerpro _inspecaoSerpro;
        /// <summary>
        /// Folder handed to GeraHtml as the place for the generated HTML.
        /// </summary>
        private readonly String _fodlerVisualizacaoHtml;

        /// <summary>
        /// Set only by GeraDadosSerpro, so it holds the HTML path once the constructor has returned
        /// normally.
        /// </summary>
        public String CpsvHtmlPath { get; private set; }
        
        /// <summary>
        /// Construction does the whole conversion and file generation, so it can throw, for example
        /// ImagemInvalidaException when a photo is missing.
        /// </summary>
        public RelatorioCSVNovo(VistoriaPro.OIC.Negocio.InspecaoCSVSerpro inspecao, String fodlerVisualizacaoHtml)
        {
            _inspecaoSerpro = inspecao;
            _fodlerVisualizacaoHtml = fodlerVisualizacaoHtml;
            GeraDadosSerpro();
        }

        private void GeraDadosSerpro()
        {
            // A null or empty NumeroCSV becomes "", and that same value fills both NumeroCSVDETRAN
            // and NumeroLaudoDETRAN.
            var numeroCsv = string.IsNullOrEmpty(this._inspecaoSerpro.NumeroCSV) ? "" : this._inspecaoSerpro.NumeroCSV;

            var csvSerpro = new GeradorLaudoSiscsvDominioNovo.EntradaLaudoSISCSVNovo();
            csvSerpro.Cabecalho = new GeradorLaudoSiscsvDominioNovo.Documento();
            csvSerpro.Cabecalho.NumeroCSVDETRAN = numeroCsv;
            // The header chassis comes from InspecaoMovelCSV, not from Veiculo. If
            // InspecaoMovelCSV is null, the NullReferenceException is thrown here, before the
            // photo block that would wrap it.
            csvSerpro.Cabecalho.Chassi = _inspecaoSerpro.InspecaoMovelCSV.Chassi;
            csvSerpro.Cabecalho.TipoCSV = _inspecaoSerpro.Tipo.ObterDescricao();
            csvSerpro.Cabecalho.NotaFiscal = _inspecaoSerpro.NumeroNF;
            // In a .NET custom format string, "/" and ":" are replaced by the current culture's
            // separators. This gives day-month-year with a 24-hour clock and no seconds.
            csvSerpro.Cabecalho.DataHoraVistoria = _inspecaoSerpro.DataInspecao.ToString("dd/MM/yyyy HH:mm");
            csvSerpro.Cabecalho.Aprovado = _inspecaoSerpro.Conforme;
            // These three header flags are always false, whatever the inspection contains.
            csvSerpro.Cabecalho.ProcureDETRAN = false;
            csvSerpro.Cabecalho.DivergenciaDados = false;
            csvSerpro.Cabecalho.VeiculoComRestricoes = false;
            csvSerpro.Cabecalho.NumeroLaudoDETRAN = numeroCsv;

            csvSerpro.Proprietario = new GeradorLaudoSiscsvDominioNovo.Proprietario();
            csvSerpro.Proprietario.Nome = _inspecaoSerpro.Proprietario;
            // A non-empty CPF is used exactly as stored. Only when it is null or empty is the CNPJ
            // used, formatted through NumeroCNPJ.Formatar.
            csvSerpro.Proprietario.CPF_CNPJ = string.IsNullOrEmpty(_inspecaoSerpro.CPF) ? UGC.Comum.Negocio.Dominio.NumeroCNPJ.Formatar(_inspecaoSerpro.CNPJ) : _inspecaoSerpro.CPF;
            csvSerpro.Proprietario.Municipio = _inspecaoSerpro.Municipio;
            csvSerpro.Proprietario.UF = _inspecaoSerpro.UF.Sigla;

            csvSerpro.Veiculo = new GeradorLaudoSiscsvDominioNovo.InspecaoVeiculo();
            csvSerpro.Veiculo.Placa = _inspecaoSerpro.Veiculo.Placa;
            csvSerpro.Veiculo.Chassi = _inspecaoSerpro.Veiculo.Chassi;
            // Each lookup (brand, type, species, colour, fuel, body) is optional. When it is null,
            // the matching report field is simply not set.
            if (_inspecaoSerpro.Veiculo.Marca != null) csvSerpro.Veiculo.MarcaModelo = _inspecaoSerpro.Veiculo.Marca.Nome;
            if (_inspecaoSerpro.Veiculo.Tipo != null) csvSerpro.Veiculo.TipoVeiculo = _inspecaoSerpro.Veiculo.Tipo.Nome;
            if (_inspecaoSerpro.Veiculo.Especie != null) csvSerpro.Veiculo.Especie = _inspecaoSerpro.Veiculo.Especie.Nome;
            if (_inspecaoSerpro.Veiculo.Cor != null) csvSerpro.Veiculo.Cor = _inspecaoSerpro.Veiculo.Cor.Nome;
            csvSerpro.Veiculo.AnoFabricacao = _inspecaoSerpro.Veiculo.AnoFabricacao.ToString();
            csvSerpro.Veiculo.AnoModelo = _inspecaoSerpro.Veiculo.AnoModelo.ToString();
            csvSerpro.Veiculo.Potencia = _inspecaoSerpro.Veiculo.Potencia.ToString();
            csvSerpro.Veiculo.Cilindradas = _inspecaoSerpro.Veiculo.Cilindradas.ToString();
            // CMT, PBT and cargo capacity go through FormatadorRelatorio. Years, power and
            // displacement use plain ToString.
            csvSerpro.Veiculo.CMT = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.Veiculo.CMT);
            csvSerpro.Veiculo.PBT = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.Veiculo.PBT);
            csvSerpro.Veiculo.CapacidadeCarga = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.Veiculo.CapacidadeCarga);
            if (_inspecaoSerpro.Veiculo.Combustivel != null) csvSerpro.Veiculo.Combustivel = _inspecaoSerpro.Veiculo.Combustivel.Nome;
            if (_inspecaoSerpro.Veiculo.Carrocaria != null) csvSerpro.Veiculo.Carrocaria = _inspecaoSerpro.Veiculo.Carrocaria.Nome;
            // A passenger capacity of 0 is printed as "N/I" instead of "0".
            csvSerpro.Veiculo.Lotacao = _inspecaoSerpro.Veiculo.CapacidadePassageiros == 0 ? "N/I" : _inspecaoSerpro.Veiculo.CapacidadePassageiros.ToString();

            // The original-vehicle section is always created, so the generator receives an empty
            // object rather than null when VeiculoOriginal is null.
            csvSerpro.VeiculoOriginal = new GeradorLaudoSiscsvDominioNovo.InspecaoVeiculo();
            if (_inspecaoSerpro.VeiculoOriginal != null)
            {
                csvSerpro.VeiculoOriginal.Placa = _inspecaoSerpro.VeiculoOriginal.Placa;
                csvSerpro.VeiculoOriginal.Chassi = _inspecaoSerpro.VeiculoOriginal.Chassi;
                if (_inspecaoSerpro.VeiculoOriginal.Marca != null) csvSerpro.VeiculoOriginal.MarcaModelo = _inspecaoSerpro.VeiculoOriginal.Marca.Nome;
                if (_inspecaoSerpro.VeiculoOriginal.Tipo != null) csvSerpro.VeiculoOriginal.TipoVeiculo = _inspecaoSerpro.VeiculoOriginal.Tipo.Nome;
                if (_inspecaoSerpro.VeiculoOriginal.Especie != null) csvSerpro.VeiculoOriginal.Especie = _inspecaoSerpro.VeiculoOriginal.Especie.Nome;
                if (_inspecaoSerpro.VeiculoOriginal.Cor != null) csvSerpro.VeiculoOriginal.Cor = _inspecaoSerpro.VeiculoOriginal.Cor.Nome;
                csvSerpro.VeiculoOriginal.AnoFabricacao = _inspecaoSerpro.VeiculoOriginal.AnoFabricacao.ToString();
                csvSerpro.VeiculoOriginal.AnoModelo = _inspecaoSerpro.VeiculoOriginal.AnoModelo.ToString();
                csvSerpro.VeiculoOriginal.Potencia = _inspecaoSerpro.VeiculoOriginal.Potencia.ToString();
                csvSerpro.VeiculoOriginal.Cilindradas = _inspecaoSerpro.VeiculoOriginal.Cilindradas.ToString();
                csvSerpro.VeiculoOriginal.CMT = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.VeiculoOriginal.CMT);
                csvSerpro.VeiculoOriginal.PBT = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.VeiculoOriginal.PBT);
                csvSerpro.VeiculoOriginal.CapacidadeCarga = FormatadorRelatorio.FormataDecimal2Casa(_inspecaoSerpro.VeiculoOriginal.CapacidadeCarga);
                if (_inspecaoSerpro.VeiculoOriginal.Combustivel != null) csvSerpro.VeiculoOriginal.Combustivel = _inspecaoSerpro.VeiculoOriginal.Combustivel.Nome;
                if (_inspecaoSerpro.VeiculoOriginal.Carrocaria != null) csvSerpro.VeiculoOriginal.Carrocaria = _inspecaoSerpro.VeiculoOriginal.Carrocaria.Nome;
                csvSerpro.VeiculoOriginal.Lotacao = _inspecaoSerpro.VeiculoOriginal.CapacidadePassageiros == 0 ? "N/I" : _inspecaoSerpro.VeiculoOriginal.CapacidadePassageiros.ToString();
            }

            csvSerpro.Fotos = new GeradorLaudoSiscsvDominioNovo.FotosVeiculo();

            // A missing photo makes Image.Save throw NullReferenceException, which is reported as
            // ImagemInvalidaException. A null InspecaoMovelCSV fails earlier, at the header
            // chassis.
            try
            {
                csvSerpro.Fotos.FotoDianteira = GetBytesFromImage(_inspecaoSerpro.InspecaoMovelCSV.FotoDianteira);
                csvSerpro.Fotos.FotoTraseira = GetBytesFromImage(_inspecaoSerpro.InspecaoMovelCSV.FotoTraseira);
                csvSerpro.Fotos.FotoAmbiente = GetBytesFromImage(_inspecaoSerpro.InspecaoMovelCSV.FotoPanoramica);
            }
            catch (NullReferenceException)
            {
                throw new ImagemInvalidaException();
            }

            // With no LinhaMecanizada the list stays empty. Otherwise axle 1 is always added, and
            // axles 2 to 5 are added only when their DesequilibrioFreioServicoEixo value is
            // non-null.
            csvSerpro.MedicoesCSV = new List<GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro>();
            if (_inspecaoSerpro.LinhaMecanizada != null)
            {
                csvSerpro.MedicoesCSV.Add(new GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro()
                {
                    Eixo = "1",
                    DesequilibrioFreios = _inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo1.ToString(),
                    EficienciaFreios = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioServico.ToString(),
                    DesequilibrioSuspensao = _inspecaoSerpro.LinhaMecanizada.DesequilibrioSuspensaoEixoDianteiro.ToString(),
                    FreioEstacionamento = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioEstacionamento.ToString(),
                    AlinhamentoRodas = _inspecaoSerpro.LinhaMecanizada.DesalinhamentoEixo1.ToString()
                });

                // Each axle check stands on its own, so axle 4 can appear even when axle 3 was
                // skipped. The Eixo label still says "4".
                if (_inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo2 != null)
                {
                    csvSerpro.MedicoesCSV.Add(new GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro()
                    {
                        Eixo = "2",
                        DesequilibrioFreios = _inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo2.ToString(),
                        EficienciaFreios = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioServico.ToString(),
                        DesequilibrioSuspensao = _inspecaoSerpro.LinhaMecanizada.DesequilibrioSuspensaoEixoTraseiro.ToString(),
                        FreioEstacionamento = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioEstacionamento.ToString(),
                        AlinhamentoRodas = _inspecaoSerpro.LinhaMecanizada.DesalinhamentoEixo2.ToString()
                    });
                }

                if (_inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo3 != null)
                {
                    csvSerpro.MedicoesCSV.Add(new GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro()
                    {
                        Eixo = "3",
                        DesequilibrioFreios = _inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo3.ToString(),
                        EficienciaFreios = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioServico.ToString(),
                        DesequilibrioSuspensao = String.Empty,
                        FreioEstacionamento = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioEstacionamento.ToString(),
                        AlinhamentoRodas = String.Empty
                    });
                }

                if (_inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo4 != null)
                {
                    csvSerpro.MedicoesCSV.Add(new GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro()
                    {
                        Eixo = "4",
                        DesequilibrioFreios = _inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo4.ToString(),
                        EficienciaFreios = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioServico.ToString(),
                        DesequilibrioSuspensao = String.Empty,
                        FreioEstacionamento = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioEstacionamento.ToString(),
                        AlinhamentoRodas = String.Empty
                    });
                }

                if (_inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo5 != null)
                {
                    csvSerpro.MedicoesCSV.Add(new GeradorLaudoSiscsvDominioNovo.MedicaoCSVSerpro()
                    {
                        Eixo = "5",
                        DesequilibrioFreios = _inspecaoSerpro.LinhaMecanizada.DesequilibrioFreioServicoEixo5.ToString(),
                        EficienciaFreios = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioServico.ToString(),
                        DesequilibrioSuspensao = String.Empty,
                        FreioEstacionamento = _inspecaoSerpro.LinhaMecanizada.EficienciaFreioEstacionamento.ToString(),
                        AlinhamentoRodas = String.Empty
                    });
                }
            }

            // A null DadosEspecificos gives an empty list, and each item is copied as a name and
            // description pair.
            csvSerpro.DadosEspecificos = new List<GeradorLaudoSiscsvDominioNovo.DadosEspecificosCSV>();
            if (_inspecaoSerpro.DadosEspecificos != null)
            {
                foreach (VistoriaPro.OIC.Negocio.InspecaoVeiculoCaracteristica inspecaoEspecifica in this._inspecaoSerpro.DadosEspecificos)
                {
                    csvSerpro.DadosEspecificos.Add(new GeradorLaudoSiscsvDominioNovo.DadosEspecificosCSV()
                    {
                        Nome = inspecaoEspecifica.Caracteristica,
                        Descricao = inspecaoEspecifica.Detalhe
                    });
                }
            }

            csvSerpro.ResponsavelTecnicoCSV = new GeradorLaudoSiscsvDominioNovo.Usuario();
            // ITL name and CNPJ always come from the Orgao.Instancia singleton, not from the
            // inspection.
            csvSerpro.ResponsavelTecnicoCSV.NomeITL = Orgao.Instancia.NomeFantasia;
            csvSerpro.ResponsavelTecnicoCSV.CNPJITL = UGC.Comum.Negocio.Dominio.NumeroCNPJ.Formatar(Orgao.Instancia.CNPJ);
            // Without a ResponsavelTecnicoCSV, the technician name, CREA and CPF stay unset while
            // the ITL fields are still filled.
            if (_inspecaoSerpro.ResponsavelTecnicoCSV != null)
            {
                csvSerpro.ResponsavelTecnicoCSV.NomeResponsavelTecnico = _inspecaoSerpro.ResponsavelTecnicoCSV.Nome;
                csvSerpro.ResponsavelTecnicoCSV.CREA = _inspecaoSerpro.ResponsavelTecnicoCSV.CREA;
                csvSerpro.ResponsavelTecnicoCSV.CPFResponsavelTecnico = _inspecaoSerpro.ResponsavelTecnicoCSV.CPF;
            }

            // A null Observacao becomes "", and ObservacoesSistemicas is always "".
            csvSerpro.Observacoes = !String.IsNullOrEmpty(_inspecaoSerpro.Observacao) ? _inspecaoSerpro.Observacao : "";
            csvSerpro.ObservacoesSistemicas = "";

            csvSerpro.Escopos = new List<GeradorLaudoSiscsvDominioNovo.EscopoCSV>();

            // Unlike the other collections, Escopos has no null check here, so it must be
            // non-null. Only each scope's Nome is carried over.
            foreach (VistoriaPro.OIC.Negocio.EscopoCSV escopo in _inspecaoSerpro.Escopos)
            {
                var escopoTmp = new GeradorLaudoSiscsvDominioNovo.EscopoCSV();

                escopoTmp.Nome = escopo.Nome;

                csvSerpro.Escopos.Add(escopoTmp);
            }

            csvSerpro.ItensVistoriados = new List<GeradorLaudoSiscsvDominioNovo.GrupoTeste>();

            if (_inspecaoSerpro.Todos != null)
            {
                // Distinct compares the anonymous (Codigo, Nome) pairs by value. If one code
                // appears with two different names, two groups with that code are produced, and
                // each receives every test with that code.
                var grupos = _inspecaoSerpro.Todos.Select(s => new { s.Teste.Item.Codigo, s.Teste.Item.Nome }).Distinct().ToList();

                foreach (var grupo in grupos)
                {
                    GeradorLaudoSiscsvDominioNovo.GrupoTeste grupoTmp = new GeradorLaudoSiscsvDominioNovo.GrupoTeste();
                    grupoTmp.Cod_GrupoTeste = grupo.Codigo;
                    grupoTmp.Codigo = grupo.Codigo.ToString();
                    grupoTmp.NomeGrupo = grupo.Nome;
                    grupoTmp.ItensTeste = new List<GeradorLaudoSiscsvDominioNovo.ItemTeste>();
                    foreach (VistoriaPro.OIC.Negocio.InspecaoTeste teste in this._inspecaoSerpro.Todos.Where(w => w.Teste.Item.Codigo == grupo.Codigo))
                    {
                        GeradorLaudoSiscsvDominioNovo.ItemTeste itm = new GeradorLaudoSiscsvDominioNovo.ItemTeste();
                        itm.Cod_GrupoTeste = grupoTmp.Cod_GrupoTeste;
                        // The item code joins the group code and the test code with a dot, so
                        // group 3 and test 7 give "3.7".
                        itm.CodigoItem = grupoTmp.Cod_GrupoTeste.ToString() + "." + teste.Teste.Codigo.ToString();
                        itm.NomeItem = teste.Teste.Descricao;
                        // At most one of the three flags is true. A result other than Passou,
                        // Falhou or NA leaves all three false.
                        itm.Aprovado = teste.Resultado == VistoriaPro.OIC.Negocio.Enums.ResultadoTeste.Passou;
                        itm.Reprovado = teste.Resultado == VistoriaPro.OIC.Negocio.Enums.ResultadoTeste.Falhou;
                        itm.NaoAplicavel = teste.Resultado == VistoriaPro.OIC.Negocio.Enums.ResultadoTeste.NA;
                        grupoTmp.ItensTeste.Add(itm);
                    }

                    csvSerpro.ItensVistoriados.Add(grupoTmp);
                }
            }

            csvSerpro.Rodape = new GeradorLaudoSiscsvDominioNovo.Documento();
            // The footer identifies the issuing body by the Orgao.Instancia code.
            csvSerpro.Rodape.NumeroUGC = Orgao.Instancia.Codigo.ToString();
            // Unlike the inspection date, the issue date uses the default ToString format of the
            // current culture.
            csvSerpro.Rodape.DataHoraEmissao = _inspecaoSerpro.DataEmissao.ToString();

            var g = new GeradorLaudoSiscsvNovoHtml.GeradorHtml();

            // GeraHtml receives the fully built input and the output folder, and the path it
            // returns becomes CpsvHtmlPath.
            this.CpsvHtmlPath = g.GeraHtml(csvSerpro, this._fodlerVisualizacaoHtml);
        }

        /// <summary>
        /// Re-encodes any image as JPEG into memory, whatever its source format. A null image
        /// throws NullReferenceException, which the caller converts.
        /// </summary>
        private static byte[] GetBytesFromImage(Image imageIn)
        {
            MemoryStream ms = new MemoryStream();
            imageIn.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            return ms.ToArray();
        }
    }
}
