/*
 * Exception with a fixed Portuguese message; it takes no arguments and no inner exception.
 */
using System;

namespace VistoriaPro.OIC.Uteis.exception
{
    public class ImagemInvalidaException : Exception
    {
        public ImagemInvalidaException() : base("As fotos da inspeção são inválidas ou estão faltando.")
        {
        }
    }
}
