/*
 * Defines the input for the inspection-line report and passes it unchanged to RelatorioPadrao's
 * LocalReport overload under a fixed title. Entrada is the root object. Its nested blocks
 * (Equipamento, Alinhamento, FreioEstacionamento, FreioServico, Suspensao) are walked by
 * reflection into (Campo, Valor) rows named by their dotted path, such as
 * Alinhamento.AlinhamentoEixo1. No page margins are set here, unlike the seal generators. Adding
 * or renaming a property therefore changes the rows and row names the report receives.
 */
using Microsoft.Reporting.WinForms;
using VistoriaPro.OIC.Relatorios.Geradores;

namespace GeradorLinhaInspecaoDominio
{
    public class Entrada
    {
        /// <summary>
        /// Not drawn as an image: the row builder turns a byte array into one row holding its
        /// length, so a 2048-byte logo shows as "2048 bytes".
        /// </summary>
        public byte[] LogoEmpresa { get; set; }
        public string NomeEmpresa { get; set; }
        public string CNPJEmpresa { get; set; }
        public string IdentificacaoEmpresa { get; set; }
        public string EnderecoEmpresa { get; set; }
        public string ContatoEmpresa { get; set; }
        public string TituloRelatorio { get; set; }
        public string OrdemServico { get; set; }
        /// <summary>
        /// Dates are plain text, so they reach the report exactly as the caller formatted them.
        /// </summary>
        public string DataEmissao { get; set; }
        public string DataInspecao { get; set; }
        /// <summary>
        /// Shown as the member name, "Aprovado" or "Reprovado", because an enum is IConvertible and
        /// goes through Convert.ToString.
        /// </summary>
        public Resultado Resultado { get; set; }
        /// <summary>
        /// A null Equipamento gives one row "Equipamento" with an empty value, instead of the rows
        /// Equipamento.CodEquipamento and Equipamento.VersaoSoftware.
        /// </summary>
        public Equipamento Equipamento { get; set; }
        public string Placa { get; set; }
        public string Chassi { get; set; }
        public string NotaFiscal { get; set; }
        public string MarcaModelo { get; set; }
        public string Categoria { get; set; }
        /// <summary>
        /// Null gives an empty value; otherwise the number as plain text, e.g. 123456 gives
        /// "123456".
        /// </summary>
        public int? Quilometragem { get; set; }
        /// <summary>
        /// Each block's rows carry the property name as a prefix, e.g. FreioServico.PesoBruto; a
        /// null block collapses to a single empty row.
        /// </summary>
        public EntradaAlinhamento Alinhamento { get; set; }
        public EntradaFreioEstacionamento FreioEstacionamento { get; set; }
        public EntradaFreioServico FreioServico { get; set; }
        public EntradaSuspensao Suspensao { get; set; }
        public string Inspetor { get; set; }
        public string ResponsavelTecnico { get; set; }
    }

    public enum Resultado
    {
        Aprovado,
        Reprovado
    }

    public class Equipamento
    {
        public string CodEquipamento { get; set; }
        public string VersaoSoftware { get; set; }
    }

    /// <summary>
    /// Axles 1 to 4 each hold one nullable value, and an axle left null shows an empty value. The
    /// limit and unit are free text shown as given.
    /// </summary>
    public class EntradaAlinhamento
    {
        public decimal? AlinhamentoEixo1 { get; set; }
        public decimal? AlinhamentoEixo2 { get; set; }
        public decimal? AlinhamentoEixo3 { get; set; }
        public decimal? AlinhamentoEixo4 { get; set; }
        public string AlinhamentoEixoLimite { get; set; }
        public string AlinhamentoEixoUnidade { get; set; }
    }

    /// <summary>
    /// Per-axle readings come in Esq/Dir pairs for axles 1 to 4, each group closed by its unit
    /// string, with the totals at the end. Decimals are formatted by Convert.ToString in the
    /// current culture, so the decimal separator depends on the machine producing the report.
    /// </summary>
    public class EntradaFreioServico
    {
        public decimal? ForcaMaximaFrenagemEixoEsq1 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir1 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq2 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir2 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq3 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir3 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq4 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir4 { get; set; }
        public string ForcaMaximaFrenagemUnidade { get; set; }
        public decimal? PesoRodaEixoEsq1 { get; set; }
        public decimal? PesoRodaEixoDir1 { get; set; }
        public decimal? PesoRodaEixoEsq2 { get; set; }
        public decimal? PesoRodaEixoDir2 { get; set; }
        public decimal? PesoRodaEixoEsq3 { get; set; }
        public decimal? PesoRodaEixoDir3 { get; set; }
        public decimal? PesoRodaEixoEsq4 { get; set; }
        public decimal? PesoRodaEixoDir4 { get; set; }
        public string PesoRodaEixoUnidade { get; set; }
        public decimal? EficienciaRodaEixoEsq1 { get; set; }
        public decimal? EficienciaRodaEixoDir1 { get; set; }
        public decimal? EficienciaRodaEixoEsq2 { get; set; }
        public decimal? EficienciaRodaEixoDir2 { get; set; }
        public decimal? EficienciaRodaEixoEsq3 { get; set; }
        public decimal? EficienciaRodaEixoDir3 { get; set; }
        public decimal? EficienciaRodaEixoEsq4 { get; set; }
        public decimal? EficienciaRodaEixoDir4 { get; set; }
        public string EficienciaRodaUnidade { get; set; }
        public decimal? DesequilibrioFreioServicoEixo1 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo2 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo3 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo4 { get; set; }
        public string DesequilibrioFreioServicoEixoLimite { get; set; }
        public string DesequilibrioFreioServicoEixoUnidade { get; set; }
        public decimal? PesoEixo1 { get; set; }
        public decimal? PesoEixo2 { get; set; }
        public decimal? PesoEixo3 { get; set; }
        public decimal? PesoEixo4 { get; set; }
        public string PesoEixoUnidade { get; set; }
        public decimal? EficienciaFrenagemEixo1 { get; set; }
        public decimal? EficienciaFrenagemEixo2 { get; set; }
        public decimal? EficienciaFrenagemEixo3 { get; set; }
        public decimal? EficienciaFrenagemEixo4 { get; set; }
        public string EficienciaFrenagemEixoUnidade { get; set; }
        public decimal? ForcaTotalFrenagem { get; set; }
        public string ForcaTotalFrenagemUnidade { get; set; }
        public decimal? PesoBruto { get; set; }
        public string PesoBrutoUnidade { get; set; }
        public decimal? EficienciaTotalFrenagem { get; set; }
        public string EficienciaTotalFrenagemLimite { get; set; }
        public string EficienciaTotalFrenagemUnidade { get; set; }
    }

    /// <summary>
    /// Same per-wheel force layout as the FreioServico block, plus only a single total efficiency
    /// with its limit and unit.
    /// </summary>
    public class EntradaFreioEstacionamento
    {
        public decimal? ForcaMaximaFrenagemEixoEsq1 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir1 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq2 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir2 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq3 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir3 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoEsq4 { get; set; }
        public decimal? ForcaMaximaFrenagemEixoDir4 { get; set; }
        public string ForcaMaximaFrenagemUnidade { get; set; }
        public decimal? EficienciaTotalFrenagem { get; set; }
        public string EficienciaTotalFrenagemLimite { get; set; }
        public string EficienciaTotalFrenagemUnidade { get; set; }
    }

    /// <summary>
    /// Three per-axle groups, each with its unit and limit strings. Each nullable value becomes one
    /// row under the Suspensao. prefix.
    /// </summary>
    public class EntradaSuspensao
    {
        public decimal? PesoDinamicoMinimoEixoEsq1 { get; set; }
        public decimal? PesoDinamicoMinimoEixoDir1 { get; set; }
        public decimal? PesoDinamicoMinimoEixoEsq2 { get; set; }
        public decimal? PesoDinamicoMinimoEixoDir2 { get; set; }
        public decimal? PesoDinamicoMinimoEixoEsq3 { get; set; }
        public decimal? PesoDinamicoMinimoEixoDir3 { get; set; }
        public decimal? PesoDinamicoMinimoEixoEsq4 { get; set; }
        public decimal? PesoDinamicoMinimoEixoDir4 { get; set; }
        public string PesoDinamicoMinimoEixoUnidade { get; set; }
        public decimal? EficienciaEixoEsq1 { get; set; }
        public decimal? EficienciaEixoDir1 { get; set; }
        public decimal? EficienciaEixoEsq2 { get; set; }
        public decimal? EficienciaEixoDir2 { get; set; }
        public decimal? EficienciaEixoEsq3 { get; set; }
        public decimal? EficienciaEixoDir3 { get; set; }
        public decimal? EficienciaEixoEsq4 { get; set; }
        public decimal? EficienciaEixoDir4 { get; set; }
        public string EficienciaEixoUnidade { get; set; }
        public string EficienciaEixoLimite { get; set; }
        public decimal? DesequilibrioEixo1 { get; set; }
        public decimal? DesequilibrioEixo2 { get; set; }
        public decimal? DesequilibrioEixo3 { get; set; }
        public decimal? DesequilibrioEixo4 { get; set; }
        public string DesequilibrioEixoUnidade { get; set; }
        public string DesequilibrioEixoLimite { get; set; }
    }
}

namespace GeradorLinhaInspecao
{
    /// <summary>
    /// Holds no state, so one instance can produce any number of reports.
    /// </summary>
    public class Gerador
    {
        public void Gerar(LocalReport localReport, GeradorLinhaInspecaoDominio.Entrada entrada)
        {
            // Loads the shared definition, title and rows into localReport; rendering or display
            // is left to the caller.
            RelatorioPadrao.Gerar(localReport, "Relatório da Linha de Inspeção", entrada);
        }
    }
}
