using System.Drawing;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O que as inspeções do DETRAN-BA (CPSV e CVC) têm em comum: o veículo original, o comprimento,
    /// a cidade do proprietário e as fotos tiradas pela unidade móvel.
    /// </summary>
    public abstract class InspecaoDetranBahia : InspecaoVeicular
    {
        public decimal Comprimento { get; set; }
        public InspecaoMovel InspecaoMovel { get; set; } = new InspecaoMovel();

        /// <summary>
        /// A cidade do proprietário: o seu Municipio.
        /// </summary>
        public Municipio Cidade
        {
            get { return this.Municipio; }
            set { this.Municipio = value; }
        }
    }

    /// <summary>
    /// As fotos do veículo tiradas na inspeção feita pela unidade móvel.
    /// </summary>
    public class InspecaoMovel
    {
        public Image FotoDianteira { get; set; }
        public Image FotoTraseira { get; set; }
        public Image FotoPanoramica { get; set; }
    }
}
