/*
 * Models a vehicle's GNV installation, with its cylinders and components, and builds the cylinder
 * requalification note for the report. ObservacaoRequalificacaoCilindros asks each cylinder how
 * many months lie between a given date and its next requalification. It writes one line per
 * cylinder, marked upcoming or overdue, and leaves out any line already in the given observation,
 * so appending its result again adds no duplicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O sistema de GNV instalado no veículo.
    /// </summary>
    public class InspecaoVeiculoGNV
    {
        public string NumeroSelo { get; set; }
        public string MarcaRedutor { get; set; }
        public string NumeroSerieRedutor { get; set; }
        public string CertificadosComponentes { get; set; }
        public string NumeroCAGN { get; set; }
        public string KitCAGN { get; set; }
        public string EmpresaDetentoraCAGN { get; set; }
        public string AtestadoQualidade { get; set; }
        public string Instalador { get; set; }
        public DateTime? DataProximaInspecao { get; set; }
        /// <summary>
        /// Both lists start out empty instead of null, so the query can run on a GNV with no
        /// cylinders.
        /// </summary>
        public List<InspecaoVeiculoCilindroGNV> Cilindros { get; set; } = new List<InspecaoVeiculoCilindroGNV>();
        public List<InspecaoVeiculoComponenteGNV> Componentes { get; set; } = new List<InspecaoVeiculoComponenteGNV>();

        /// <summary>
        /// Uma linha por cilindro com o prazo da sua próxima requalificação, contado da data dada;
        /// as que a observação da inspeção já traz não se repetem.
        /// </summary>
        public string ObservacaoRequalificacaoCilindros(DateTime data, string observacao)
        {
            // A zero result, meaning the same month, still counts as upcoming and prints "(0
            // meses)"; only a negative count prints the overdue line.
            IEnumerable<string> linhas = from c in this.Cilindros
                                         let meses = c.MesesProximaRequalificacao(data)
                                         select meses >= 0
                                             ? string.Format("Cilindro {0}: próxima requalificação em {1:MM/yyyy} ({2} meses).", c.NumeroSerie, c.ProximaRequalificacao, meses)
                                             : string.Format("Cilindro {0}: requalificação vencida em {1:MM/yyyy}.", c.NumeroSerie, c.ProximaRequalificacao);
            // Lines are matched as plain substrings of the observation. A null observation keeps
            // every line, and no cylinders gives an empty string.
            return string.Join(Environment.NewLine, linhas.Where(l => observacao == null || !observacao.Contains(l)));
        }
    }

    public class InspecaoVeiculoCilindroGNV
    {
        public string Marca { get; set; }
        public string NumeroSerie { get; set; }
        public decimal? CapacidadeVolumetrica { get; set; }
        public DateTime Fabricacao { get; set; }
        public DateTime? UltimaRequalificacao { get; set; }
        /// <summary>
        /// Unlike UltimaRequalificacao, this date is required, since the months count and both
        /// lines read it.
        /// </summary>
        public DateTime ProximaRequalificacao { get; set; }
        public string Certificado { get; set; }

        /// <summary>
        /// Os meses que faltam, da data dada, para a próxima requalificação (negativo quando já passou).
        /// </summary>
        public int MesesProximaRequalificacao(DateTime data)
        {
            // Only year and month count, never the day. A requalification one year ahead but one
            // month earlier gives 12 - 1 = 11.
            return (this.ProximaRequalificacao.Year - data.Year) * 12 + this.ProximaRequalificacao.Month - data.Month;
        }
    }

    public class InspecaoVeiculoComponenteGNV
    {
        public string Componente { get; set; }
        public string MarcaModelo { get; set; }
        public string NumeroSerie { get; set; }
        public string CertificadoSBAC { get; set; }
    }
}
