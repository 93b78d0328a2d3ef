using System.IO;

namespace VistoriaPro.OIC.Uteis
{
    public static class Adobe
    {
        /// <summary>
        /// Grava o documento (PDF) no arquivo; o caminho escrito à moda do Windows vale também fora dele.
        /// </summary>
        public static void Exportar(string arquivo, byte[] bytes)
        {
            File.WriteAllBytes(arquivo.Replace('\\', Path.DirectorySeparatorChar), bytes);
        }
    }
}
