namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O grupo de um tipo de veículo; ValidaMotor diz se os dados do motor se aplicam aos veículos do grupo.
    /// </summary>
    public class GrupoVeiculo : Entidade
    {
        public bool ValidaMotor { get; set; }
    }
}
