using System.Drawing;

namespace VistoriaPro.OIC.Relatorios.Properties
{
    /// <summary>
    /// As imagens embutidas dos relatórios: marcadores em branco no lugar do logotipo do DETRAN-BA e dos selos de aprovado e reprovado.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap LogoDetranBahia
        {
            get { return Imagem("LogoDetranBahia"); }
        }

        internal static Bitmap aprovado
        {
            get { return Imagem("aprovado"); }
        }

        internal static Bitmap reprovado
        {
            get { return Imagem("reprovado"); }
        }

        private static Bitmap Imagem(string nome)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("VistoriaPro.OIC.Relatorios.Properties." + nome + ".png"));
        }
    }
}
