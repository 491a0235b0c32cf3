/*
 * Query contract that returns VendaPorPrecoModel rows selected by a VendaPorPrecoQueryCommand.
 */
using System.Collections.Generic;
using Dominio.Relatorio.VendaPorPreco.Models;
using Dominio.Relatorio.VendaPorPreco.QueryCommands;

namespace Dominio.Relatorio.VendaPorPreco.Repositorios
{
    public interface IRepositorioVendaPorPreco
    {
        List<VendaPorPrecoModel> ObterPesagens(VendaPorPrecoQueryCommand queryCommand);
    }
}
