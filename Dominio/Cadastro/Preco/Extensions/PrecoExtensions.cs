using System;
using System.Windows.Input;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;

namespace Dominio.Cadastro.Preco.Extensions
{
    public static class PrecoExtensions
    {
        // Limite à vontade do tipo de preço de hoje; o do horário atual quando a tabela usa preços por horário.
        public static decimal ValorAVontade(this PrecoEntity preco)
        {
            var tipoPreco = preco[DateTime.Now.DayOfWeek];
            var horario = preco.HorarioAtual;
            if (horario != null)
                return horario.ValorAVontade(tipoPreco);

            return tipoPreco switch
                   {
                       TipoPreco.Especial  => preco.ValorAVontadeDiaEspecial,
                       TipoPreco.Especial2 => preco.ValorAVontadeDiaEspecial2,
                       _                   => preco.ValorAVontadeDiaComum
                   };
        }

        // Tecla de atalho como o operador a lê: NumPad1 e D1 são "1", F5 é "F5".
        public static string KeyDescription(this Key key)
        {
            if (key >= Key.NumPad0 && key <= Key.NumPad9)
                return (key - Key.NumPad0).ToString();

            if (key >= Key.D0 && key <= Key.D9)
                return (key - Key.D0).ToString();

            return key.ToString();
        }
    }
}
