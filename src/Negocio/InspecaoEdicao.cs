using System;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Uma edição (acréscimo ou correção) de uma inspeção já emitida.
    /// </summary>
    public class InspecaoEdicao
    {
        public bool Acrescimo { get; set; }
        public bool Correcao { get; set; }
        public DateTime DataHora { get; set; }
        public string Detalhamento { get; set; }
        public string Observacao { get; set; }
    }
}
