/*
 * Data for printing the price list: the given tables plus DataImpressao, which reads the clock
 * anew on every access.
 */
using System;
using System.Collections.Generic;
using Dominio.Cadastro.Preco.Entidades;

namespace Dominio.Cadastro.Preco.Print
{
    public class PrecosPrintModel
    {
        public PrecosPrintModel(List<PrecoEntity> precos)
        {
            Precos = precos;
        }

        public List<PrecoEntity> Precos { get; }

        public DateTime DataImpressao => DateTime.Now;
    }
}
