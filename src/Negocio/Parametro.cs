/*
 * A single shared Parametro, created once and reached through Instancia, holds the settings that
 * shape the printed documents: logo and texts, show and suppress flags, and print margins. The
 * flags only hold values; the decisions they drive are made by the code that reads them.
 * UltimoNumeroLIT is the one value changed during use: InspecaoLIT.CarregarNumeroLIT increments it
 * and returns it as text, so if it is 41 the next call sets it to 42 and returns "42". Nothing in
 * this class saves it anywhere.
 */
using System.Drawing;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Os parâmetros do programa, que ele preenche ao iniciar.
    /// </summary>
    public class Parametro
    {
        /// <summary>
        /// A static readonly field initialised once, so Instancia always returns this same object
        /// and a change made through it is seen by every reader.
        /// </summary>
        private static readonly Parametro _instancia = new Parametro();

        public static Parametro Instancia
        {
            get { return _instancia; }
        }

        /// <summary>
        /// Every bool starts false and every number starts 0 until it is set, so before being
        /// filled every Mostrar flag is off and every non-nullable margin is zero.
        /// </summary>
        public bool MostrarTelefoneITLSeloGNV { get; set; }

        /// <summary>
        /// A System.Drawing Image held on the shared instance, so every reader gets this same
        /// object.
        /// </summary>
        public Image Logo { get; set; }
        public string TextoLogoInmetro { get; set; }
        public string IdentificacaoOIACI { get; set; }
        public bool UsarNumeracaoUnicaCI { get; set; }
        public bool IncluirDataNumeroCI { get; set; }
        public string PrefixoNumeroCI { get; set; }
        public string SufixoNumeroCI { get; set; }
        public bool UnidadeToneladaCI { get; set; }
        public bool ExibirNDPBTCMTLotacaoTara { get; set; }
        public int CodTabelaReinspecaoCI { get; set; }
        public string TextoCIConforme { get; set; }
        public string DeclaracaoRecebimentoRNCCI { get; set; }
        public bool MostarDadosAnterioresRNCCI { get; set; }
        public bool ExibirReprovadoRNC { get; set; }
        public bool ExibirNumeroCSVNoCIReprovado { get; set; }
        public bool ExibirFrenagemCompletaCI { get; set; }
        public bool MostrarSimboloInmetroRNCCI { get; set; }
        public bool MostrarComponentesGNVCI { get; set; }
        public bool MostrarDataAprovacaoCI { get; set; }
        public bool MostrarDataValidadeCI { get; set; }
        public bool MostrarDeclaracaoRecebimentoCI { get; set; }
        public bool MostrarEnderecoProprietarioCI { get; set; }
        public bool MostrarProximaInspecaoGNVCI { get; set; }
        public bool MostrarReinspecaoRNCCI { get; set; }
        public bool MostrarRotacaoAnaliseGasesCI { get; set; }
        public bool SuprimirCAGNCI { get; set; }
        public bool SuprimirFotoCINaoConforme { get; set; }
        public bool SuprimirFotosAdicionaisCI { get; set; }
        public bool SuprimirGNVCINaoConforme { get; set; }
        public bool SuprimirMedicoesCINaoConforme { get; set; }
        public bool SuprimirNFCI { get; set; }

        public bool ExibirMesAbreviadoCIVCIPP { get; set; }
        public bool MostrarDiaDataVencimentoCIVCIPP { get; set; }
        public bool MostrarAssinaturaClienteRNCCIV { get; set; }
        public bool MostrarAssinaturaInspetorVersoCIV { get; set; }
        public bool MostrarAssinaturaRTVersoCIV { get; set; }
        public bool MostrarDianteiraCIV { get; set; }
        public bool MostrarFotoChassiVersoCIV { get; set; }
        public bool MostrarFotoVersoCIV { get; set; }
        public bool MostrarProcedimentoFrenteCIV { get; set; }
        /// <summary>
        /// Margins are decimals, except that the CIPP front and back margins are nullable, where
        /// null means no value was set, distinct from 0.
        /// </summary>
        public decimal MargemEsquerdaCIVFrente { get; set; }
        public decimal MargemSuperiorCIVFrente { get; set; }
        public decimal MargemTopoSegundaViaFrenteCIV { get; set; }
        public decimal MargemEsquerdaCIVVerso { get; set; }
        public decimal MargemSuperiorCIVVerso { get; set; }
        public decimal MargemTopoSegundaViaVersoCIV { get; set; }
        public decimal MargemEsquerdaGLP { get; set; }
        public decimal MargemSuperiorGLP { get; set; }
        public decimal? MargemEsquerdaCIPPFrente { get; set; }
        public decimal? MargemSuperiorCIPPFrente { get; set; }
        /// <summary>
        /// Typed double, while the neighbouring margins are decimal, so code that combines them
        /// needs a conversion.
        /// </summary>
        public double MargemSuperiorSegundaViaFrenteCIPP { get; set; }
        public decimal? MargemEsquerdaCIPPVerso { get; set; }
        public decimal? MargemSuperiorCIPPVerso { get; set; }
        public double MargemSuperiorSegundaViaVersoCIPP { get; set; }
        public bool MostrarNIEVVersoCIPP { get; set; }
        public bool MostrarProprietarioVersoCIPP { get; set; }
        public bool MostrarDescontaminacaoVersoCIPP { get; set; }
        public bool AnularReinspecaoRNCCIPP { get; set; }
        public bool MostrarCodigoItemRNCCIPP { get; set; }
        /// <summary>
        /// O número do último Laudo de Inspeção Técnica (LIT) emitido.
        /// </summary>
        public int UltimoNumeroLIT { get; set; }
        public string DeclaracaoCSVANTT { get; set; }
    }
}
