/*
 * Defines the input for the CIV certificate and its companion documents, plus a generator with one
 * method per document. The front and back sides go through the viewer overload with offsets. The
 * nonconformity, inspection and supplement reports go through the LocalReport overload. One method
 * returns the inspection report as PDF bytes without a viewer.
 */
using System.Collections.Generic;
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorCIV.Dominio
{
    /// <summary>
    /// Every section except Edicoes starts as an empty instance, so nested fields can be set
    /// directly; Edicoes starts null.
    /// </summary>
    public class EntradaCIV
    {
        public DadosOIVA DadosOIVA { get; set; } = new DadosOIVA();
        public DadosProprietario DadosProprietario { get; set; } = new DadosProprietario();
        public DadosVeiculo DadosVeiculo { get; set; } = new DadosVeiculo();
        public DadosInspecao DadosInspecao { get; set; } = new DadosInspecao();
        public DadosRNC DadosRNC { get; set; } = new DadosRNC();
        public DadosVerso DadosVerso { get; set; } = new DadosVerso();
        public List<DadosEdicao> Edicoes { get; set; }
    }

    /// <summary>
    /// Has the same members as the CI enum but is a separate type, so values need a cast to move
    /// between them. Its default is Nenhuma.
    /// </summary>
    public enum TabelaReinspecao
    {
        Nenhuma,
        Simples,
        Completa
    }

    public class DadosOIVA
    {
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Email { get; set; }
        public string NumeroOIAIV { get; set; }
        public byte[] LogoOIVA { get; set; }
    }

    public class DadosProprietario
    {
        public string Nome { get; set; }
        public string CPF_CNPJ { get; set; }
        public string Endereco { get; set; }
        public string Municipio { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string Telefone { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    public class DadosVeiculo
    {
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string Tipo { get; set; }
        public string Especie { get; set; }
        public string MarcaModelo { get; set; }
        public string Cor { get; set; }
        public string Carrocaria { get; set; }
        public string Combustivel { get; set; }
        public string AnoFabricacao { get; set; }
        public string AnoModelo { get; set; }
        public string Potencia { get; set; }
        public string Cilindradas { get; set; }
        public string Lotacao { get; set; }
        public string PBT { get; set; }
        public string CMT { get; set; }
        public string Tara { get; set; }
    }

    /// <summary>
    /// Optional measurements are marked by ContemOpacidade and ContemAnaliseGases. These flags are
    /// separate from the Opacidade object and the AnalisesGases list, which start null whatever the
    /// flags say.
    /// </summary>
    public class DadosInspecao
    {
        public string Codigo { get; set; }
        public string CIV { get; set; }
        public string CIPP { get; set; }
        public bool TipoCIV { get; set; }
        public bool TipoCIPP { get; set; }
        public bool OrigemGLP { get; set; }
        public string TipoInspecao { get; set; }
        public string DataInspecao { get; set; }
        public string DataEmissao { get; set; }
        public string DataVencimento { get; set; }
        public string Inspetor { get; set; }
        public string CREAInspetor { get; set; }
        public string ResponsavelTecnico { get; set; }
        public string CREAResponsavelTecnico { get; set; }
        public string EscopoAcreditacao { get; set; }
        public string Procedimentos { get; set; }
        public string Equipamento { get; set; }
        public string NotaFiscal { get; set; }
        public string NumeroOS { get; set; }
        public string NumeracaoEspecial { get; set; }
        public string Observacoes { get; set; }
        public string DecalqueChassi { get; set; }
        /// <summary>
        /// Separate from DadosVerso.SuprimirFotos; setting one leaves the other false.
        /// </summary>
        public bool SuprimirFotos { get; set; }
        public byte[] FotoTraseira { get; set; }
        public byte[] FotoDianteira { get; set; }
        public byte[] FotoChassi { get; set; }
        public bool SuprimirReinspecoes { get; set; }
        public TabelaReinspecao TabelaReinspecao { get; set; }
        public bool ContemOpacidade { get; set; }
        public Opacidade Opacidade { get; set; }
        public bool ContemAnaliseGases { get; set; }
        /// <summary>
        /// One entry per fuel analysed; the list starts null.
        /// </summary>
        public List<AnaliseGases> AnalisesGases { get; set; }
        public List<GrupoTeste> ItensInspecionados { get; set; }
    }

    public class DadosRNC
    {
        public string NumeroCIRNC { get; set; }
        public string EscopoAcreditacaoRNC { get; set; }
        public string ObservacoesRNC { get; set; }
        public bool ExibirAssinaturaCliente { get; set; }
        public bool ExibirAssinaturaInspetor { get; set; }
        public bool ExibirAssinaturaResponsavelTecnico { get; set; }
        /// <summary>
        /// Nonconformities here are grouped like the checklist, not kept as flat rows as in the CI
        /// input.
        /// </summary>
        public List<GrupoTeste> Inconformidades { get; set; }
    }

    public class DadosVerso
    {
        public bool SuprimirFotos { get; set; }
        public bool ExibirFotoDianteira { get; set; }
        public bool ExibirFotoChassi { get; set; }
        public bool ExibirAssinaturaInspetorVersoCIV { get; set; }
        public bool ExibirAssinaturaRTVersoCIV { get; set; }
    }

    public class DadosEdicao
    {
        public bool Acrescimo { get; set; }
        public bool Correcao { get; set; }
        public string DataHora { get; set; }
        public string Detalhamento { get; set; }
        public string Observacao { get; set; }
    }

    /// <summary>
    /// Ten reading slots plus Media, Maximo and PrimeiraMedicaoMedia, all supplied by the caller;
    /// nothing is computed from the slots.
    /// </summary>
    public class Opacidade
    {
        public string Resolucao { get; set; }
        public string Madeicao1 { get; set; }
        public string Madeicao2 { get; set; }
        public string Madeicao3 { get; set; }
        public string Madeicao4 { get; set; }
        public string Madeicao5 { get; set; }
        public string Madeicao6 { get; set; }
        public string Madeicao7 { get; set; }
        public string Madeicao8 { get; set; }
        public string Madeicao9 { get; set; }
        public string Madeicao10 { get; set; }
        public string Media { get; set; }
        public string Maximo { get; set; }
        public string PrimeiraMedicaoMedia { get; set; }
        public string Resultado { get; set; }
    }

    public class AnaliseGases
    {
        public string Combustivel { get; set; }
        public string HCCMarchalenta { get; set; }
        public string HCC2500RPM { get; set; }
        public string COcMarchaLenta { get; set; }
        public string COc2500RPM { get; set; }
        public string DiluicaoMarchaLenta { get; set; }
        public string Diluicao2500RPM { get; set; }
    }

    public class GrupoTeste
    {
        public int CodGrupo { get; set; }
        public string NomeGrupo { get; set; }
        public List<ItemTeste> Itens { get; set; }
    }

    public class ItemTeste
    {
        public int CodGrupo { get; set; }
        public string NomeItem { get; set; }
        public string Observacao { get; set; }
        public string Resultado { get; set; }
    }
}

namespace GeradorCIV
{
    public class Gerador
    {
        /// <summary>
        /// The second-copy offset arrives as a decimal, unlike the other two offsets, which are
        /// doubles.
        /// </summary>
        public void GeraCIV(ReportViewer viewer, Dominio.EntradaCIV entrada, double margemEsquerda, double margemTopo, decimal margemTopoSegundaVia)
        {
            // An explicit cast is needed because C# has no implicit decimal-to-double conversion.
            // For example, 12.5m becomes 12.5, while decimals with more significant digits than a
            // double holds are rounded.
            RelatorioPadrao.Gerar(viewer, "CIV - Frente", entrada, margemEsquerda, margemTopo, (double)margemTopoSegundaVia);
        }

        public void GeraCIVVerso(ReportViewer viewer, Dominio.EntradaCIV entrada, double margemEsquerda, double margemTopo, decimal margemTopoSegundaVia)
        {
            RelatorioPadrao.Gerar(viewer, "CIV - Verso", entrada, margemEsquerda, margemTopo, (double)margemTopoSegundaVia);
        }

        /// <summary>
        /// Hands on only the LocalReport, with no offsets.
        /// </summary>
        public void GeraRNC(ReportViewer viewer, Dominio.EntradaCIV entrada)
        {
            RelatorioPadrao.Gerar(viewer.LocalReport, "Relatório de Não Conformidade (CIV)", entrada);
        }

        public void GeraRelatorioInspecao(ReportViewer viewer, Dominio.EntradaCIV entrada)
        {
            RelatorioPadrao.Gerar(viewer.LocalReport, "Relatório de Inspeção (CIV)", entrada);
        }

        public void GerarCIVSuplementacao(ReportViewer viewer, Dominio.EntradaCIV entrada)
        {
            RelatorioPadrao.Gerar(viewer.LocalReport, "Suplementação do CIV", entrada);
        }

        /// <summary>
        /// Needs no viewer: the PDF bytes come straight from RelatorioPadrao.GerarPDF, under the
        /// same title that GeraRelatorioInspecao uses.
        /// </summary>
        public byte[] GerarPDF_RelInspecao(Dominio.EntradaCIV entrada)
        {
            return RelatorioPadrao.GerarPDF("Relatório de Inspeção (CIV)", entrada);
        }
    }
}
