/*
 * Saves registrations through their services and validators, then reads them back through
 * repositories and sometimes the raw DbSets, on the database from BancoDeDadosTeste. Salvar wraps
 * an action in a new context and commits; Ler returns what a function reads and disposes its
 * context, so every check sees what was written and not entities a context still tracks. Most
 * tests start from the stored single records, such as the company, the configurations and the
 * access permission, and edit them. The price tests add their own records. Every test here shares
 * that database with the rest of the Persistencia collection.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Dominio.Cadastro.Balanca.Configuracao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Validators;
using Dominio.Cadastro.Comanda.Configuracao.Servicos;
using Dominio.Cadastro.Comanda.Configuracao.Validators;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Validators;
using Dominio.Cadastro.Empresa.Servicos;
using Dominio.Cadastro.Empresa.Validators;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Frase.Servicos;
using Dominio.Cadastro.Frase.Validators;
using Dominio.Cadastro.Impressora.Configuracao.Servicos;
using Dominio.Cadastro.Impressora.Configuracao.Validators;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Servicos;
using Dominio.Cadastro.Preco.Validators;
using Dominio.Cadastro.Terminal.Configuracao.Servicos;
using Dominio.Cadastro.Terminal.Configuracao.Validators;
using Dominio.EntityFramework.Cadastro.Balanca.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Comanda.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Empresa.Repositorios;
using Dominio.EntityFramework.Cadastro.Frase.Repositorios;
using Dominio.EntityFramework.Cadastro.Impressora.Configuracao.Repositorios;
using Dominio.EntityFramework.Cadastro.Preco.Repositorios;
using Dominio.EntityFramework.Cadastro.Terminal.Configuracao.Repositorios;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Integracoes.Menew.Repositorios;
using Dominio.EntityFramework.Parametro.Repositorios;
using Dominio.EntityFramework.PermisaoAcesso.Repositorios;
using Dominio.Integracoes.Menew.Servicos;
using Dominio.Integracoes.Menew.Validators;
using Dominio.PermissaoAcesso.Entidades;
using Dominio.PermissaoAcesso.Servicos;
using Dominio.PermissaoAcesso.Validators;
using FluentValidation;
using Xunit;

namespace Cyriren.Tests.Persistencia
{
    // Like the screens: the record is read in one context (scope) and saved through its service in another.
    [Collection("Persistencia")]
    public class CadastrosPersistenciaTestes
    {
        [Fact]
        public void Preco_HorariosIncluidosAlteradosERemovidos()
        {
            // Inicio and Fim hold ticks: 11 h is 11 × 36,000,000,000 = 396,000,000,000, so
            // ordering by Inicio orders by time of day.
            var preco = new PrecoEntity { Titulo = "Jantar", PrecoComum = 30m, UtilizarPrecosPorHorario = true, TeclaAtalho = Key.NumPad2 };
            var almoco = new PrecoHorarioEntity { Preco = preco, Inicio = TimeSpan.FromHours(11).Ticks, Fim = TimeSpan.FromHours(15).Ticks, PrecoComum = 40m, PrecoEspecial = 40m, PrecoEspecial2 = 40m };
            var noite = new PrecoHorarioEntity { Preco = preco, Inicio = TimeSpan.FromHours(18).Ticks, Fim = TimeSpan.FromHours(22).Ticks, PrecoComum = 35m, PrecoEspecial = 35m, PrecoEspecial2 = 35m };
            preco.Horarios.Add(almoco);
            preco.Horarios.Add(noite);
            // preco.Id is read later, so this relies on the save giving the id to the instance
            // passed in.
            Salvar(c => ServicoPreco(c).Salvar(preco));

            // Horarios is used after Ler has disposed its context, so the repository's read has to
            // load it.
            var editado = Ler(c => new RepositorioPrecoEntityFramework(c).ObterPorId(preco.Id));
            // Edits the detached graph in three ways at once (one horario changed, one removed,
            // one added) and sends all of it in a single save.
            editado.Horarios.Single(h => h.Id == almoco.Id).PrecoComum = 45m;
            editado.Horarios.Remove(editado.Horarios.Single(h => h.Id == noite.Id));
            editado.Horarios.Add(new PrecoHorarioEntity { Preco = editado, Inicio = TimeSpan.FromHours(7).Ticks, Fim = TimeSpan.FromHours(10).Ticks, PrecoComum = 20m, PrecoEspecial = 20m, PrecoEspecial2 = 20m });
            Salvar(c => ServicoPreco(c).Salvar(editado));

            var lido = Ler(c => new RepositorioPrecoEntityFramework(c).ObterLista("jan").Single());
            // Sorted by start time: the new 7 h horario at 20, then the 11 h one now at 45; the 18
            // h one is gone.
            Assert.Equal(new[] { 20m, 45m }, lido.Horarios.OrderBy(h => h.Inicio).Select(h => h.PrecoComum));
            // PrecoEspecial2 was never set, yet it reads back as 30, the PrecoComum value, while
            // Padrao stays false.
            Assert.Equal((30m, false), (lido.PrecoEspecial2, lido.Padrao));
            // Counted straight from the table, so a removed horario still pointing at this price,
            // or the changed one inserted anew, would make it 3.
            Assert.Equal(2, Ler(c => c.PrecosHorarios.Count(h => h.PrecoId == preco.Id)));
        }

        // O terminal liga cada tecla de atalho a um só preço.
        [Fact]
        public void Preco_TeclaDeAtalhoDeOutroPrecoRecusada()
        {
            // Takes the default price's shortcut key to force a clash.
            var padrao = Ler(c => new RepositorioPrecoEntityFramework(c).ObterPrecoPadrao());
            var preco = new PrecoEntity { Titulo = "Sobremesa", PrecoComum = 20m, TeclaAtalho = padrao.TeclaAtalho };

            // The clash surfaces from the save as a FluentValidation ValidationException.
            var erro = Assert.Throws<ValidationException>(() => Salvar(c => ServicoPreco(c).Salvar(preco)));
            Assert.Contains("A tecla de atalho já é usada por outro preço", erro.Message);
            // The rejected save left no row behind for this id.
            Assert.Null(Ler(c => new RepositorioPrecoEntityFramework(c).ObterPorId(preco.Id)));

            // The same instance saves once it is given NumPad3, so a failed validation doesn't
            // block a later save.
            preco.TeclaAtalho = Key.NumPad3;
            Salvar(c => ServicoPreco(c).Salvar(preco));
            Assert.Equal(Key.NumPad3, Ler(c => new RepositorioPrecoEntityFramework(c).ObterPorId(preco.Id)).TeclaAtalho);
        }

        [Fact]
        public void EmpresaFraseEConfiguracaoComanda_SalvasELidasDeVolta()
        {
            // Reads the company, edits it and saves it; the logo bytes must come back unchanged.
            var empresa = Ler(c => new RepositorioEmpresaEntityFramework(c).ObterEmpresa());
            empresa.Nome = "Restaurante Sabor";
            empresa.EnderecoNumero = "100";
            empresa.Cep = "01001-000";
            empresa.LogoComanda = new byte[] { 1, 2, 3 };
            Salvar(c => new ServicoEmpresa(new EmpresaEntityValidator(), new RepositorioEmpresaEntityFramework(c)).Salvar(empresa));

            var frase = new FraseEntity { Descricao = "Comer bem é viver bem.", Autor = "Cliente" };
            Salvar(c => new ServicoFrase(new FraseEntityValidator(), new RepositorioFraseEntityFramework(c)).Salvar(frase));

            var comanda = Ler(c => new RepositorioConfiguracaoComandaEntityFramework(c).ObterConfiguracaoComanda());
            comanda.MensagemRodape = "Volte sempre";
            // Single throws unless the configuration holds exactly one Sucos product.
            comanda.ProdutosAdicionaisComanda.Remove(comanda.ProdutosAdicionaisComanda.Single(p => p.Descricao == "Sucos"));
            // Ordem is left unset on the new product.
            comanda.ProdutosAdicionaisComanda.Add(new ProdutoAdicionalComandaEntity { Descricao = "Sobremesa", ValorUnitario = 8.5m });
            Salvar(c => new ServicoConfiguracaoComanda(new ConfiguracaoComandaEntityValidator(new ProdutoAdicionalComandaEntityValidator()), new RepositorioConfiguracaoComandaEntityFramework(c)).Salvar(comanda));

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var empresaLida = new RepositorioEmpresaEntityFramework(contexto).ObterEmpresa();
                Assert.Equal(("Restaurante Sabor", "100"), (empresaLida.Nome, empresaLida.EnderecoNumero));
                Assert.Equal(new byte[] { 1, 2, 3 }, empresaLida.LogoComanda);
                // Searches with the lowercase fragment "comer bem"; Single needs exactly one
                // match.
                Assert.Equal("Cliente", new RepositorioFraseEntityFramework(contexto).ObterLista("comer bem", true).Single().Autor);

                var comandaLida = new RepositorioConfiguracaoComandaEntityFramework(contexto).ObterConfiguracaoComanda();
                // Saving the configuration updated it in place, since a second row would fail this
                // check.
                Assert.Equal(1, contexto.ConfiguracaoComanda.Count());
                Assert.Equal("Volte sempre", comandaLida.MensagemRodape);
                // Three products after one removal and one addition means there were three before.
                // The remaining two get Ordem 0 and 1 in some order, hence the sorted
                // descriptions, and the added Sobremesa gets 2, so Ordem is renumbered without
                // gaps.
                var produtos = comandaLida.ProdutosAdicionaisComanda.OrderBy(p => p.Ordem).ToList();
                Assert.Equal(new[] { 0, 1, 2 }, produtos.Select(p => p.Ordem));
                Assert.Equal(new[] { "Outros", "Refrigerantes" }, produtos.Take(2).Select(p => p.Descricao).OrderBy(d => d));
                // ValorUnitario is compared against a decimal? so both tuples have the same
                // element types.
                Assert.Equal(("Sobremesa", (decimal?)8.5m), (produtos[2].Descricao, produtos[2].ValorUnitario));
            }
        }

        [Fact]
        public void ConfiguracoesBalancaImpressoraTerminalEMenew_SalvasELidasDeVolta()
        {
            // Each configuration is read, changed and saved on its own context before the four are
            // read back together.
            var balanca = Ler(c => new RepositorioConfiguracaoBalancaEntityFramework(c).ObterConfiguracaoBalanca());
            balanca.TaraPrato = 0.25m;
            balanca.PesoMinimo = 0.05m;
            Salvar(c => new ServicoConfiguracaoBalanca(new ConfiguracaoBalancaEntityValidator(), new RepositorioConfiguracaoBalancaEntityFramework(c)).Salvar(balanca));

            var impressora = Ler(c => new RepositorioConfiguracaoImpressoraEntityFramework(c).ObterConfiguracaoImpressora());
            impressora.Porta = "COM3";
            impressora.QuantidadeCaracteresFontePequena = 48;
            Salvar(c => new ServicoConfiguracaoImpressora(new ConfiguracaoImpressoraEntityValidator(), new RepositorioConfiguracaoImpressoraEntityFramework(c)).Salvar(impressora));

            var terminal = Ler(c => new RepositorioConfiguracaoTerminalEntityFramework(c).ObterConfiguracaoTerminal());
            terminal.FraseFinal = "Bom apetite!";
            terminal.AudioFinalCustomizado = new byte[] { 9, 8 };
            Salvar(c => new ServicoConfiguracaoTerminal(new ConfiguracaoTerminalEntityValidator(), new RepositorioConfiguracaoTerminalEntityFramework(c)).Salvar(terminal));

            var menew = Ler(c => new RepositorioConfiguracaoMenewEntityFramework(c).ObterConfiguracaoMenew());
            menew.Habilitado = true;
            menew.Login = "loja";
            menew.Senha = "segredo";
            menew.Store = "42";
            Salvar(c => new ServicoConfiguracaoMenew(new ConfiguracaoMenewEntityValidator(), new RepositorioConfiguracaoMenewEntityFramework(c), null).Salvar(menew));

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var balancaLida = new RepositorioConfiguracaoBalancaEntityFramework(contexto).ObterConfiguracaoBalanca();
                Assert.Equal((0.25m, 0.05m), (balancaLida.TaraPrato, balancaLida.PesoMinimo));
                var impressoraLida = new RepositorioConfiguracaoImpressoraEntityFramework(contexto).ObterConfiguracaoImpressora();
                Assert.Equal(("COM3", 48), (impressoraLida.Porta, impressoraLida.QuantidadeCaracteresFontePequena));
                var terminalLido = new RepositorioConfiguracaoTerminalEntityFramework(contexto).ObterConfiguracaoTerminal();
                Assert.Equal("Bom apetite!", terminalLido.FraseFinal);
                Assert.Equal(new byte[] { 9, 8 }, terminalLido.AudioFinalCustomizado);
                var menewLido = new RepositorioConfiguracaoMenewEntityFramework(contexto).ObterConfiguracaoMenew();
                Assert.Equal((true, "loja", "segredo", "42"), (menewLido.Habilitado, menewLido.Login, menewLido.Senha, menewLido.Store));
                // Four tables summing to 4 means one row each as long as none is empty; a save
                // that inserted instead of updating would raise the total.
                Assert.Equal(4, contexto.ConfiguracaoBalanca.Count() + contexto.ConfiguracaoImpressora.Count() + contexto.ConfiguracaoTerminal.Count() + contexto.ConfiguracaoMenew.Count());
            }
        }

        [Fact]
        public void PermissaoAcessoComSenhasCifradasEParametros_SalvosELidosDeVolta()
        {
            // Only the id is taken from the stored permission; what gets saved is a new entity
            // with that id.
            var id = Ler(c => new RepositorioPermissaoAcessoEntityFramework(c).ObterPermissaoAcesso().Id);
            var permissao = new PermissaoAcessoEntity { Id = id, UsarControleAcesso = true, SenhaAdmin = "1234", ConfirmacaoSenhaAdmin = "1234", SenhaGerente = "5678", ConfirmacaoSenhaGerente = "5678" };
            Salvar(c => new ServicoPermissaoAcesso(new RepositorioPermissaoAcessoEntityFramework(c), new PermissaoAcessoEntityValidator()).Salvar(permissao));
            Salvar(c =>
            {
                var parametros = new RepositorioParametroEntityFramework(c);
                parametros.Salvar("aparencia-aplicacao", "#FF1BA1E2");
                // The third argument true marks this value for encrypted storage, as Criptografado
                // and the changed Valor confirm below.
                parametros.Salvar("token", "abc", true);
            });

            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                var lida = new RepositorioPermissaoAcessoEntityFramework(contexto).ObterPermissaoAcesso();
                // Through the repository, the passwords come back as typed.
                Assert.Equal((true, "1234", "1234", "5678"), (lida.UsarControleAcesso, lida.SenhaAdmin, lida.ConfirmacaoSenhaAdmin, lida.SenhaGerente));
                // Read raw from the DbSet, the stored passwords don't contain the typed text;
                // Single also shows the save added no second row.
                var gravada = contexto.PermissaoAcesso.Single();
                Assert.DoesNotContain("1234", gravada.SenhaAdmin);
                Assert.DoesNotContain("5678", gravada.SenhaGerente);

                var parametros = new RepositorioParametroEntityFramework(contexto);
                Assert.Equal("#FF1BA1E2", parametros.ObterPorChave("aparencia-aplicacao").Valor);
                var token = parametros.ObterPorChave("token");
                Assert.True(token.Criptografado);
                Assert.NotEqual("abc", token.Valor);
                // A missing key yields a parameter whose Valor is the given default.
                Assert.Equal("padrao", parametros.ObterPorChave("ausente", "padrao").Valor);
            }
        }

        /// <summary>
        /// The validator and the service share the repository; the validator uses it to check a
        /// shortcut key against other prices, as the clash test shows.
        /// </summary>
        private static ServicoPreco ServicoPreco(AppDbContext contexto)
        {
            var repositorio = new RepositorioPrecoEntityFramework(contexto);
            return new ServicoPreco(new PrecoEntityValidator(new PrecoHorarioEntityValidator(), repositorio), repositorio);
        }

        /// <summary>
        /// Commit runs after the action inside the using, so if the action throws, Commit is
        /// skipped and the context is disposed uncommitted.
        /// </summary>
        private static void Salvar(Action<AppDbContext> acao)
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                acao(contexto);
                contexto.Commit();
            }
        }

        /// <summary>
        /// The context is disposed once leitura returns, so whatever comes back is detached from
        /// it.
        /// </summary>
        private static T Ler<T>(Func<AppDbContext, T> leitura)
        {
            using (var contexto = BancoDeDadosTeste.NovoContexto())
            {
                return leitura(contexto);
            }
        }
    }
}
