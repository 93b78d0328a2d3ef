/*
 * Models the test catalogue as a tree, in which GrupoTeste holds ItemTeste entries and each
 * ItemTeste holds Teste entries, each with a link back to its parent. InspecaoTeste records the
 * result of one Teste within an inspection.
 */
using System.Collections.Generic;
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

        /// <summary>
        /// Returns 0 when Item is null instead of throwing.
        /// </summary>
        public int CodItem
        {
            get { return this.Item == null ? 0 : this.Item.Codigo; }
        }

        public int CodGrupo
        {
            // Follows Teste to Item to Grupo; a null at either link gives 0, so a test with an
            // item but no group still yields 0.
            get { return this.Item == null || this.Item.Grupo == null ? 0 : this.Item.Grupo.Codigo; }
        }
    }

    public class ItemTeste
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public GrupoTeste Grupo { get; set; }
        public string ItemNorma { get; set; }
        public List<Teste> Testes { get; set; } = new List<Teste>();
    }

    public class GrupoTeste
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public List<ItemTeste> Itens { get; set; } = new List<ItemTeste>();
    }
}
