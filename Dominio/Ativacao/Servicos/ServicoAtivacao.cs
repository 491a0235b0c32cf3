/*
 * Returns the program's activation record, preferring the locally stored copy and falling back to
 * a remote query. When the repository has none, the company record and FingerPrint.Id go through
 * the RPC, and a non-null answer is saved so later calls read it locally.
 */
using Cyriren.Helpers;
using Dominio.Ativacao.Entidades;
using Dominio.Ativacao.Repositorios;
using Dominio.Ativacao.RPCs;
using Dominio.Cadastro.Empresa.Repositorios;

namespace Dominio.Ativacao.Servicos
{
    public class ServicoAtivacao : IServicoAtivacao
    {
        private readonly IRepositorioAtivacao _repositorioAtivacao;
        private readonly IRepositorioEmpresa _repositorioEmpresa;
        private readonly IRpcAtivacao _rpcAtivacao;

        public ServicoAtivacao(IRpcAtivacao rpcAtivacao, IRepositorioAtivacao repositorioAtivacao, IRepositorioEmpresa repositorioEmpresa)
        {
            _rpcAtivacao = rpcAtivacao;
            _repositorioAtivacao = repositorioAtivacao;
            _repositorioEmpresa = repositorioEmpresa;
        }

        public AtivacaoEntity ObterAtivacao()
        {
            // A null from the repository triggers the remote refresh, so this can still return
            // null when the RPC also has no answer.
            return _repositorioAtivacao.ObterAtivacao() ?? AtualizarDadosAtivacao();
        }

        public AtivacaoEntity AtualizarDadosAtivacao()
        {
            var empresa = _repositorioEmpresa.ObterEmpresa();
            var ativacao = _rpcAtivacao.ConsultarAtivacao(FingerPrint.Id, empresa);
            // A null RPC answer is returned as is and nothing is saved, so the next call queries
            // again.
            if (ativacao == null)
            {
                return null;
            }

            _repositorioAtivacao.Salvar(ativacao);
            return ativacao;
        }
    }
}
