namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Um dado específico do veículo registrado na inspeção.
    /// </summary>
    public class InspecaoVeiculoCaracteristica
    {
        public int Codigo { get; set; }
        public string Caracteristica { get; set; }
        public string Detalhe { get; set; }
    }
}
