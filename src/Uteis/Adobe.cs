using System.IO;

namespace VistoriaPro.OIC.Uteis
{
    public static class Adobe
    {
        /// <summary>
        /// Grava o documento (PDF) no arquivo.
        /// </summary>
        public static void Exportar(string arquivo, byte[] bytes)
        {
            File.WriteAllBytes(arquivo, bytes);
        }
    }
}
