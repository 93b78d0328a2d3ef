using VistoriaPro.OIC.Negocio.Enums;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O resultado de um teste numa inspeção.
    /// </summary>
    public class InspecaoTeste
    {
        public Teste Teste { get; set; }
        public ResultadoTeste Resultado { get; set; }
        public string Observacao { get; set; }
        public string Disposicao { get; set; }
    }

    public class Teste
    {
        public int Codigo { get; set; }
        public string Descricao { get; set; }
        public string Defeito { get; set; }
        public ItemTeste Item { get; set; }
        public string ItemNorma { get; set; }
    }

    public class ItemTeste
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public GrupoTeste Grupo { get; set; }
        public string ItemNorma { get; set; }
    }

    public class GrupoTeste
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
    }
}
