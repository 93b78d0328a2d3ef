using System.Drawing;

namespace VistoriaPro.OIC.Relatorios.Properties
{
    /// <summary>
    /// As imagens dos relatórios: marcadores em branco no lugar do logotipo do DETRAN-BA e dos selos de aprovado e reprovado.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap LogoDetranBahia
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap aprovado
        {
            get { return new Bitmap(1, 1); }
        }

        internal static Bitmap reprovado
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
