/*
 * Declares the enums used by the inspection reports, and in the static Enums class the text shown
 * for each value. Every method builds a new dictionary on each call, so a caller can change its
 * copy without affecting others. ResultadoTeste has aliases that share values, so its map has only
 * three keys. TiposCSV fills its map from Enumeracao.ObterDescricao for each TipoCSV value, while
 * the other methods spell their texts out.
 */
using System.Collections.Generic;

namespace VistoriaPro.OIC.Negocio.Enums
{
    /// <summary>
    /// Reprovado, NaoConforme e Falhou são um só valor; Aprovado e Passou, outro.
    /// </summary>
    public enum ResultadoTeste
    {
        /// <summary>
        /// Passou equals Aprovado (1), and NaoConforme and Falhou equal Reprovado (2), so there are
        /// only three distinct values. Enum.ToString on a shared value may print any of its names.
        /// </summary>
        Aprovado = 1,
        Passou = Aprovado,
        Reprovado = 2,
        NaoConforme = Reprovado,
        Falhou = Reprovado,
        /// <summary>
        /// NA is set explicitly to 3. No member has the value 0, so default(ResultadoTeste) matches
        /// no name.
        /// </summary>
        NA = 3
    }

    public enum TipoCI
    {
        AlteracaoCaracteristicas,
        GNVInicial,
        GNVPeriodica,
        Sinistro,
        SegurancaVeicular
    }

    public enum TipoCIV
    {
        Classificacao,
        Inicial,
        Periodica,
        Extraordinaria
    }

    public enum TipoAnaliseGases
    {
        NaoSeAplica,
        CombustivelLiquido,
        GNV
    }

    public enum ResolucaoAnaliseGases
    {
        NaoSeAplica,
        Conama418
    }

    public enum ResolucaoOpacidade
    {
        NaoSeAplica,
        Conama418
    }

    /// <summary>
    /// Os textos de cada valor dos enums, para os relatórios.
    /// </summary>
    public static class Enums
    {
        public static Dictionary<ResultadoTeste, string> SiglasResultadoTeste()
        {
            // These three keys cover every alias: looking up Passou returns "C", and looking up
            // NaoConforme or Falhou returns "NC". A separate Passou entry would be the same key as
            // Aprovado and would throw.
            return new Dictionary<ResultadoTeste, string>
            {
                { ResultadoTeste.Aprovado, "C" },
                { ResultadoTeste.Reprovado, "NC" },
                { ResultadoTeste.NA, "NA" }
            };
        }

        public static Dictionary<TipoCI, string> TiposCI()
        {
            return new Dictionary<TipoCI, string>
            {
                { TipoCI.AlteracaoCaracteristicas, "ALTERAÇÃO DE CARACTERÍSTICAS" },
                { TipoCI.GNVInicial, "GNV INICIAL" },
                { TipoCI.GNVPeriodica, "GNV PERIÓDICA" },
                { TipoCI.Sinistro, "SINISTRO" },
                { TipoCI.SegurancaVeicular, "SEGURANÇA VEICULAR" }
            };
        }

        public static Dictionary<TipoAnaliseGases, string> TiposAnaliseGases()
        {
            return new Dictionary<TipoAnaliseGases, string>
            {
                { TipoAnaliseGases.NaoSeAplica, "Não se aplica" },
                { TipoAnaliseGases.CombustivelLiquido, "Combustível líquido" },
                { TipoAnaliseGases.GNV, "GNV" }
            };
        }

        public static Dictionary<ResolucaoAnaliseGases, string> ResolucoesAnaliseGases()
        {
            return new Dictionary<ResolucaoAnaliseGases, string>
            {
                { ResolucaoAnaliseGases.NaoSeAplica, "Não se aplica" },
                { ResolucaoAnaliseGases.Conama418, "CONAMA 418/2009" }
            };
        }

        public static Dictionary<ResolucaoOpacidade, string> ResolucoesOpacidade()
        {
            return new Dictionary<ResolucaoOpacidade, string>
            {
                { ResolucaoOpacidade.NaoSeAplica, "Não se aplica" },
                { ResolucaoOpacidade.Conama418, "CONAMA 418/2009" }
            };
        }

        public static Dictionary<TipoCIV, string> TiposCIV()
        {
            return new Dictionary<TipoCIV, string>
            {
                { TipoCIV.Classificacao, "CLASSIFICAÇÃO" },
                { TipoCIV.Inicial, "INICIAL" },
                { TipoCIV.Periodica, "PERIÓDICA" },
                { TipoCIV.Extraordinaria, "EXTRAORDINÁRIA" }
            };
        }
        public static Dictionary<TipoCSV, string> TiposCSV()
        {
            Dictionary<TipoCSV, string> tipos = new Dictionary<TipoCSV, string>();
            // Enum.GetValues yields each TipoCSV value once here, since none share a value. If two
            // did, the indexer would overwrite the earlier text rather than throw.
            foreach (TipoCSV tipo in System.Enum.GetValues(typeof(TipoCSV)))
                tipos[tipo] = VistoriaPro.OIC.Uteis.Enumeracao.ObterDescricao(tipo);
            return tipos;
        }

        public static Dictionary<TipoMonta, string> TiposMonta()
        {
            return new Dictionary<TipoMonta, string>
            {
                { TipoMonta.Nenhuma, "Nenhuma" },
                { TipoMonta.Pequena, "Pequena monta" },
                { TipoMonta.Media, "Média monta" },
                { TipoMonta.Grande, "Grande monta" }
            };
        }
    }

    /// <summary>
    /// Numbered 0 to 3 in declaration order, so reordering the members changes their numeric
    /// values.
    /// </summary>
    public enum TipoCSV
    {
        [System.ComponentModel.Description("ALTERAÇÃO DE CARACTERÍSTICAS")]
        AlteracaoCaracteristicas,
        [System.ComponentModel.Description("SINISTRADO")]
        Sinistrado,
        [System.ComponentModel.Description("GNV INICIAL")]
        GNVInicial,
        [System.ComponentModel.Description("GNV PERIÓDICO")]
        GNVPeriodico
    }

    public enum TipoMonta
    {
        /// <summary>
        /// Nenhuma is 0, the default value of a TipoMonta.
        /// </summary>
        Nenhuma,
        Pequena,
        Media,
        Grande
    }
}
