/*
 * Defines the input for the CIPP tank certificate family and one generator that turns the same
 * EntradaCIPP into several documents. These are the front and back of the certificate, the front
 * and back of the nonconformity record, the inspection, supplement and repair reports, and an
 * Excel file. The methods differ only in the title and the RelatorioPadrao overload they use. The
 * caller fills the sections each document needs.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCIPPDominio
{
    /// <summary>
    /// No section has an initializer, so each starts null and must be created by the caller before
    /// its fields are set.
    /// </summary>
    public class EntradaCIPP
    {
        public OIAPP OIAPP { get; set; }
        public InspecaoCIPP Inspecao { get; set; }
        public RNC_CIPP RNC { get; set; }
        public List<RTQTesteCIPP> RTQTestes { get; set; }
        public List<EdicaoCIPP> Edicoes { get; set; }
        public ReparoCIPP Reparo { get; set; }
    }

    public class OIAPP
    {
        public string OIAPPNumero { get; set; }
        public string OIAPPRazaoSocial { get; set; }
        public string OIAPPCNPJ { get; set; }
        public string OIAPPEndereco { get; set; }
        public string OIAPPMunicipio { get; set; }
        public string OIAPPUF { get; set; }
        public string OIAPPTelefone { get; set; }
        public string OIAPPEmail { get; set; }
        public byte[] OIAPPLogo { get; set; }
        public byte[] Brasao { get; set; }
    }

    /// <summary>
    /// A flat header that mixes certificate numbers, dates, signers, vehicle data and equipment
    /// data. The Tanque fields form a second set of equipment data beside the first.
    /// </summary>
    public class InspecaoCIPP
    {
        public string NumeroCIPP { get; set; }
        public string NumeroRNC { get; set; }
        public string NumeroRelatorio { get; set; }
        public string DataInspecao { get; set; }
        public string DataVencimento { get; set; }
        public string DataProximaInspecao { get; set; }
        public string CIPPAnterior { get; set; }
        public string LocalInspecao { get; set; }
        public string UFLocalInspecao { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string CREAResponsavelTecnico { get; set; }
        public string Supervisor { get; set; }
        public string CREASupervisor { get; set; }
        public string Inspetor { get; set; }
        public string CREAInspetor { get; set; }
        public string DocumentoInspecao { get; set; }
        public string RTQEquipamento { get; set; }
        public string ObservacaoCIPP { get; set; }
        public string ObservacaoRelatorio { get; set; }
        public string Proprietario { get; set; }
        public string Cliente { get; set; }
        public string Placa { get; set; }
        public string Renavam { get; set; }
        public string Chassi { get; set; }
        public string TipoEquipamento { get; set; }
        public string FabricanteEquipamento { get; set; }
        public string DataConstrucaoEquipamento { get; set; }
        public string NumeroEquipamento { get; set; }
        public string NumeroSerie { get; set; }
        public string AplicadorRevestimento { get; set; }
        public string GruposProdutosPerigosos { get; set; }
        public string Lacre { get; set; }
        public string NumeroCompartimentos { get; set; }
        public bool CIPP2020 { get; set; }
        public string TanqueNumeroCTPP { get; set; }
        public string TanqueNumeroEquipamento { get; set; }
        public string TanqueFamilia { get; set; }
        public string TanqueOCP { get; set; }
        public string TanqueDataVencimento { get; set; }
        public string TanqueGruposProdutosPerigosos { get; set; }
        /// <summary>
        /// One entry per reinspection row; the list starts null.
        /// </summary>
        public List<ReinspecaoCIPP> Reisnpecoes { get; set; }
    }

    /// <summary>
    /// Each row holds two inspections side by side under the suffixes 1 and 2. Only the first slot
    /// has a PrimeiraInspecao flag.
    /// </summary>
    public class ReinspecaoCIPP
    {
        public string Tiulo { get; set; }
        public bool PrimeiraInspecao1 { get; set; }
        public bool InspecaoAprovado1 { get; set; }
        public string DataInspecao1 { get; set; }
        public string LocalInspecao1 { get; set; }
        public string Cliente1 { get; set; }
        public bool InspecaoAprovado2 { get; set; }
        public string DataInspecao2 { get; set; }
        public string LocalInspecao2 { get; set; }
        public string Cliente2 { get; set; }
    }

    public class RNC_CIPP
    {
        public string RNCCabecalho { get; set; }
        public string RNCSiglaDocumento { get; set; }
        public string RNCData { get; set; }
        public string RNCObservacao { get; set; }
        public string RNCCalotas { get; set; }
        public string RNCCostados { get; set; }
        public string RNCQuebraOndas { get; set; }
        public string RNCAnteparas { get; set; }
        /// <summary>
        /// Starts null, like the other lists in this input.
        /// </summary>
        public List<NaoConformidadeCIPP> NaoConformidades { get; set; }
    }

    public class NaoConformidadeCIPP
    {
        public string DocumentoInspecao { get; set; }
        public string Item { get; set; }
        public string EvidenciaObjetiva { get; set; }
        public string Disposicao { get; set; }
    }

    /// <summary>
    /// Three levels: an RTQ holds groups and each group holds items. Every ItemTesteCIPP also
    /// carries its own CodGrupo.
    /// </summary>
    public class RTQTesteCIPP
    {
        public string RTQ { get; set; }
        public List<GrupoTesteCIPP> Grupos { get; set; }
    }

    public class GrupoTesteCIPP
    {
        public int CodGrupo { get; set; }
        public string Grupo { get; set; }
        public List<ItemTesteCIPP> Itens { get; set; }
    }

    public class ItemTesteCIPP
    {
        public int CodGrupo { get; set; }
        public string Nome { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }

    /// <summary>
    /// Acrescimo and Correcao are independent bools, so both or neither may be set; DataHora is
    /// plain text.
    /// </summary>
    public class EdicaoCIPP
    {
        public bool Acrescimo { get; set; }
        public bool Correcao { get; set; }
        public string DataHora { get; set; }
        public string Detalhamento { get; set; }
        public string Observacao { get; set; }
    }

    public class ReparoCIPP
    {
        public string ReparoNota { get; set; }
        public string ReparoDescricao { get; set; }
        public string ReparoAcompanhamento { get; set; }
        public string ReparoProcedimentosAprovados { get; set; }
        public string ReparoDataInicial { get; set; }
        public string ReparoDataFinal { get; set; }
    }
}

namespace GeradorCIPP
{
    public class Gerador
    {
        /// <summary>
        /// The printed front side takes the whole viewer and three offsets, the last for the second
        /// copy, and passes them on in the same order.
        /// </summary>
        public void GeraCIPPFrente(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada, double margemEsquerda, double margemTopo, double margemTopoSegundaVia)
        {
            RelatorioPadrao.Gerar(reportViewer, "CIPP - Frente", entrada, margemEsquerda, margemTopo, margemTopoSegundaVia);
        }

        /// <summary>
        /// Same overload and offsets as the front side; only the title differs.
        /// </summary>
        public void GeraCIPPVerso(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada, double margemEsquerda, double margemTopo, double margemTopoSegundaVia)
        {
            RelatorioPadrao.Gerar(reportViewer, "CIPP - Verso", entrada, margemEsquerda, margemTopo, margemTopoSegundaVia);
        }

        /// <summary>
        /// Takes the viewer but hands on only its LocalReport, with no margins.
        /// </summary>
        public void GeraRNCFrente(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.Gerar(reportViewer.LocalReport, "Registro de Não Conformidade - Frente", entrada);
        }

        public void GeraRNCVerso(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.Gerar(reportViewer.LocalReport, "Registro de Não Conformidade - Verso", entrada);
        }

        public void GerarRelatorioCIPP(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.Gerar(reportViewer.LocalReport, "Relatório de Inspeção CIPP", entrada);
        }

        public void GeraSuplementoCIPP(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.Gerar(reportViewer.LocalReport, "Suplemento do CIPP", entrada);
        }

        public void GerarReparoCIPP(ReportViewer reportViewer, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.Gerar(reportViewer.LocalReport, "Relatório de Reparo CIPP", entrada);
        }

        /// <summary>
        /// Needs no viewer: the caller supplies a file path, and GerarExcel produces the output
        /// under the title "CIPP".
        /// </summary>
        public void FormatarExcel(string caminho, GeradorCIPPDominio.EntradaCIPP entrada)
        {
            RelatorioPadrao.GerarExcel(caminho, "CIPP", entrada);
        }
    }
}
