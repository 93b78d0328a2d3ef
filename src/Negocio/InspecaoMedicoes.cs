/*
 * Groups the measured results an inspection can carry: gas analysis, opacity readings,
 * mechanised-line indices, brake tester readings and motorcycle braking samples. Each class is a
 * plain holder whose numbers are nullable, so a value that was not measured stays null instead of
 * 0. None of them computes anything: every Media, Maximo, Total or Resultado is stored as given,
 * and whoever fills a record must keep it consistent with the readings. InspecaoVeicular holds two
 * InspecaoAnaliseGases references, AnaliseGasesCL and AnaliseGasesGNV, along with one opacity
 * record and one mechanised-line record.
 */
using VistoriaPro.OIC.Negocio.Enums;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Each reading comes as a MarchaLenta and MarchaAlta pair of properties.
    /// </summary>
    public class InspecaoAnaliseGases
    {
        public TipoAnaliseGases Tipo { get; set; }
        public ResolucaoAnaliseGases Resolucao { get; set; }
        public string Equipamento { get; set; }
        /// <summary>
        /// Nullable, so null means no verdict recorded, which is distinct from false.
        /// </summary>
        public bool? Aprovado { get; set; }
        public int? RotacaoMarchaLenta { get; set; }
        public int? RotacaoMarchaAlta { get; set; }
        /// <summary>
        /// HC values are whole numbers, while CO and dilution are decimals.
        /// </summary>
        public int? HCMarchaLenta { get; set; }
        public int? HCMarchaAlta { get; set; }
        public decimal? COMarchaLenta { get; set; }
        public decimal? COMarchaAlta { get; set; }
        public decimal? DiluicaoMarchaLenta { get; set; }
        public decimal? DiluicaoMarchaAlta { get; set; }
    }

    /// <summary>
    /// Holds up to ten readings in the fixed slots Medicacao1 to Medicao10 rather than in a list;
    /// unused slots stay null.
    /// </summary>
    public class InspecaoOpacidade
    {
        public ResolucaoOpacidade Resolucao { get; set; }
        public string Equipamento { get; set; }
        public decimal? Medicao1 { get; set; }
        public decimal? Medicao2 { get; set; }
        public decimal? Medicao3 { get; set; }
        public decimal? Medicao4 { get; set; }
        public decimal? Medicao5 { get; set; }
        public decimal? Medicao6 { get; set; }
        public decimal? Medicao7 { get; set; }
        public decimal? Medicao8 { get; set; }
        public decimal? Medicao9 { get; set; }
        public decimal? Medicao10 { get; set; }
        /// <summary>
        /// Stored, not worked out from the slots: with readings 40, 42 and 44 nothing here sets
        /// Media to 42.
        /// </summary>
        public decimal? Media { get; set; }
        public string Resultado { get; set; }

        public decimal? Maximo { get; set; }
        public bool PrimeiraMedicao { get; set; }
    }

    /// <summary>
    /// Brake imbalance and weight transfer have properties for axles 1 to 5, while alignment has
    /// them only for axles 1 and 2.
    /// </summary>
    public class InspecaoLinhaMecanizada
    {
        public decimal? DesalinhamentoEixo1 { get; set; }
        public decimal? DesalinhamentoEixo2 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo1 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo2 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo3 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo4 { get; set; }
        public decimal? DesequilibrioFreioServicoEixo5 { get; set; }
        public decimal? DesequilibrioSuspensaoEixoDianteiro { get; set; }
        public decimal? DesequilibrioSuspensaoEixoTraseiro { get; set; }
        public decimal? EficienciaFreioEstacionamento { get; set; }
        public decimal? EficienciaFreioServico { get; set; }
        /// <summary>
        /// Weight transfer is kept per side: a left and a right value for each axle.
        /// </summary>
        public decimal? IndiceTransferenciaPesoEixoDianteiroEsquerdo { get; set; }
        public decimal? IndiceTransferenciaPesoEixoDianteiroDireito { get; set; }
        public decimal? IndiceTransferenciaPesoEixoTraseiroEsquerdo { get; set; }
        public decimal? IndiceTransferenciaPesoEixoTraseiroDireito { get; set; }
        public decimal? IndiceTransferenciaPesoEixo3Esquerdo { get; set; }
        public decimal? IndiceTransferenciaPesoEixo3Direito { get; set; }
        public decimal? IndiceTransferenciaPesoEixo4Esquerdo { get; set; }
        public decimal? IndiceTransferenciaPesoEixo4Direito { get; set; }
        public decimal? IndiceTransferenciaPesoEixo5Esquerdo { get; set; }
        public decimal? IndiceTransferenciaPesoEixo5Direito { get; set; }
        public decimal? Tara { get; set; }
        public string Resultado { get; set; }
    }

    /// <summary>
    /// Static weight, dynamic weight, braking force and efficiency for the front and rear axles,
    /// plus totals that are stored here, not summed.
    /// </summary>
    public class InspecaoFrenometro
    {
        public decimal? EixoDianteiroPesoEstatico { get; set; }
        public decimal? EixoDianteiroPesoDinamico { get; set; }
        public decimal? EixoDianteiroForcaFrenagem { get; set; }
        public decimal? EixoDianteiroEficiencia { get; set; }
        public decimal? EixoTraseiroPesoEstatico { get; set; }
        public decimal? EixoTraseiroPesoDinamico { get; set; }
        public decimal? EixoTraseiroForcaFrenagem { get; set; }
        public decimal? EixoTraseiroEficiencia { get; set; }
        public decimal? TotalPesoEstatico { get; set; }
        public decimal? TotalPesoDinamico { get; set; }
        public decimal? TotalForcaFrenagem { get; set; }
        public decimal? TotalEficiencia { get; set; }
    }

    /// <summary>
    /// Three braking samples and a Media that is stored rather than computed from them.
    /// </summary>
    public class InspecaoFrenagemMotocicleta
    {
        public decimal? Frenagem1 { get; set; }
        public decimal? Frenagem2 { get; set; }
        public decimal? Frenagem3 { get; set; }
        public decimal? Media { get; set; }
    }
}
