/*
 * Stores one key/value setting, with a flag saying whether Valor is held encrypted.
 */
using Cyriren.Wpf.Entity;

namespace Dominio.Parametro.Entidades
{
    public class ParametroEntity : BaseEntity
    {
        public string Chave { get; set; }
        public string Valor { get; set; }
        public bool Criptografado { get; set; }
    }
}
