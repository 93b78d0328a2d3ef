using System;
using System.ComponentModel;

namespace VistoriaPro.OIC.Uteis
{
    public static class Enumeracao
    {
        /// <summary>
        /// A [Description] do valor, ou o seu nome quando não tem uma.
        /// </summary>
        public static string ObterDescricao(this Enum valor)
        {
            DescriptionAttribute descricao = (DescriptionAttribute)Attribute.GetCustomAttribute(
                valor.GetType().GetField(valor.ToString()), typeof(DescriptionAttribute));
            return descricao == null ? valor.ToString() : descricao.Description;
        }
    }
}
