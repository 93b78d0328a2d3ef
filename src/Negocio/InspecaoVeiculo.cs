/*
 * Holds the vehicle data recorded in an inspection, with descriptive attributes as Entidade
 * lookups and sizes as plain numbers, plus a Placa that converts implicitly to its text.
 */
namespace VistoriaPro.OIC.Negocio
{
    public class InspecaoVeiculo
    {
        public Placa Placa { get; set; }
        public string Chassi { get; set; }
        public TipoVeiculo Tipo { get; set; }
        public Entidade Especie { get; set; }
        public Entidade Marca { get; set; }
        public Entidade Cor { get; set; }
        public Entidade Carrocaria { get; set; }
        public string CarroceriaOnibus { get; set; }
        public Combustivel Combustivel { get; set; }
        /// <summary>
        /// Years, counts and weights are non-nullable, so an unfilled value reads as 0, unlike the
        /// nullable measurement fields.
        /// </summary>
        public int AnoFabricacao { get; set; }
        public int AnoModelo { get; set; }
        public int Potencia { get; set; }
        public int Cilindradas { get; set; }
        public int CapacidadePassageiros { get; set; }
        public decimal CapacidadeCarga { get; set; }
        public decimal PBT { get; set; }
        public decimal CMT { get; set; }
        public decimal Tara { get; set; }
        public string NumeroNF { get; set; }
        public UF UF { get; set; }
        public int NumeroEixos { get; set; }
        public Entidade Categoria { get; set; }
        public string Motor { get; set; }
    }

    public class TipoVeiculo : Entidade
    {
        public GrupoVeiculo Grupo { get; set; }
    }

    public class Combustivel : Entidade
    {
    }

    /// <summary>
    /// A placa do veículo; vale como o texto do seu Valor.
    /// </summary>
    public class Placa
    {
        public string Valor { get; set; }

        /// <summary>
        /// Lets a Placa be used wherever a string is expected; a null Placa gives null instead of
        /// throwing.
        /// </summary>
        public static implicit operator string(Placa placa)
        {
            return placa == null ? null : placa.Valor;
        }

        public override string ToString()
        {
            // Returns Valor as it is, which may be null.
            return this.Valor;
        }
    }
}
