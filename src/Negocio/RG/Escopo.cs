namespace VistoriaPro.OIC.Negocio.RG
{
    /// <summary>
    /// Um escopo (regulamento) em que o veículo foi inspecionado e aprovado.
    /// </summary>
    public class Escopo : Entidade
    {
    }
}
