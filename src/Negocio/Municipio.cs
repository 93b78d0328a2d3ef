/*
 * A city with its UF that prints as, and converts implicitly to, its Nome; a null Municipio
 * converts to null.
 */
namespace VistoriaPro.OIC.Negocio
{
    public class Municipio
    {
        public string Nome { get; set; }
        public UF UF { get; set; }

        public override string ToString()
        {
            return this.Nome;
        }

        public static implicit operator string(Municipio municipio)
        {
            return municipio == null ? null : municipio.Nome;
        }
    }
}
