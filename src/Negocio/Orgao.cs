/*
 * A single shared Orgao, created once when the class is first used and reached through Instancia,
 * holds the identification of the inspection body. Every property is read-write, so any code can
 * change it for the whole process.
 */
using System;

namespace VistoriaPro.OIC.Negocio
{
    /// <summary>
    /// O organismo de inspeção que usa o programa, que ele preenche ao iniciar.
    /// </summary>
    public class Orgao
    {
        private static readonly Orgao _instancia = new Orgao();

        public static Orgao Instancia
        {
            get { return _instancia; }
        }

        public string NomeFantasia { get; set; }
        public string Telefone { get; set; }
        public Municipio Municipio { get; set; }
        public string RazaoSocial { get; set; }
        public string CNPJ { get; set; }
        public string Endereco { get; set; }
        public string CEP { get; set; }
        public string Email { get; set; }
        public int NumeroOIASV { get; set; }

        /// <summary>
        /// Nullable, unlike NumeroOIASV, so an absent number is null rather than 0.
        /// </summary>
        public int? NumeroOIAIV { get; set; }
        public int? NumeroOIAPP { get; set; }
        public int NumeroDescontaminador { get; set; }
        public string Fax { get; set; }
        public DateTime DataValidade { get; set; }
        public int Codigo { get; set; }
    }
}
