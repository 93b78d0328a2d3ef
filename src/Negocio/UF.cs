/*
 * Wraps a state abbreviation; ToString returns it, or null when unset.
 */
namespace VistoriaPro.OIC.Negocio
{
    public class UF
    {
        public string Sigla { get; set; }

        public override string ToString()
        {
            return this.Sigla;
        }
    }
}
