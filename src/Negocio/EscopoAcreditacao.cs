namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// Um escopo da acreditação do organismo e o regulamento técnico que o rege.
    /// </summary>
    public class EscopoAcreditacao : Entidade
    {
        public string RegulamentoTecnico { get; set; }
    }
}
