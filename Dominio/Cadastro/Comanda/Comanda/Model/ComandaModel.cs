/*
 * Holds everything a printed comanda template binds to: company, phrase, template, configuration,
 * weighing, price and complements. Every setter raises a property-change notification. Derived
 * values such as Total, CodigoBarras and the grouped add-on lists are recomputed on each read from
 * those objects. ItemModel turns the configured add-on products into fixed-size rows, padded with
 * empty items, for the template to lay out.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Dominio.Cadastro.Comanda.Complemento.Entidades;
using Dominio.Cadastro.Comanda.Configuracao.Entidades;
using Dominio.Cadastro.Comanda.Modelo.Entidades;
using Dominio.Cadastro.Comanda.ProdutoAdicional.Entidades;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Frase.Entidades;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Enum;
using Dominio.Cadastro.Preco.Extensions;
using Dominio.Operacional.Pesagem.Entidades;
using Cyriren.Helpers;
using Cyriren.Wpf.Notification;

namespace Dominio.Cadastro.Comanda.Comanda.Model
{
    public class ComandaModel : NotifyPropertyChanged
    {
        private ComandaClientesModel _clientes;
        private List<ComplementoComandaEntity> _complementos;
        private ConfiguracaoComandaEntity _configuracaoComanda;
        private EmpresaEntity _empresa;
        private FraseEntity _frase;
        private int _iniciarZeraTodoDia;
        private ModeloComandaEntity _modeloComanda;
        private PesagemEntity _pesagem;
        private PrecoEntity _preco;

        /// <summary>
        /// Assigns through the private setters so each one notifies, and so the configuration's
        /// add-on products get sorted as soon as it is set.
        /// </summary>
        public ComandaModel(EmpresaEntity empresa, FraseEntity frase, ModeloComandaEntity modeloComanda, ConfiguracaoComandaEntity configuracaoComanda, PesagemEntity pesagem, PrecoEntity preco, List<ComplementoComandaEntity> complementos)
        {
            Empresa = empresa;
            Frase = frase;
            ModeloComanda = modeloComanda;
            ConfiguracaoComanda = configuracaoComanda;
            Pesagem = pesagem;
            Preco = preco;
            Complementos = complementos;
        }

        public EmpresaEntity Empresa
        {
            get { return _empresa; }
            private set
            {
                _empresa = value;
                OnPropertyChanged();
            }
        }

        public FraseEntity Frase
        {
            get { return _frase; }
            private set
            {
                _frase = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Reads ConfiguracaoComanda without a null check, so the configuration must be present.
        /// </summary>
        public bool ExibirFrase => Frase != null && ConfiguracaoComanda.ExibirFrases;

        public ModeloComandaEntity ModeloComanda
        {
            get { return _modeloComanda; }
            private set
            {
                _modeloComanda = value;
                OnPropertyChanged();
            }
        }

        public int IniciarZeraTodoDia
        {
            get { return _iniciarZeraTodoDia; }
            set
            {
                _iniciarZeraTodoDia = value;
                OnPropertyChanged();
            }
        }

        public ConfiguracaoComandaEntity ConfiguracaoComanda
        {
            get { return _configuracaoComanda; }
            private set
            {
                _configuracaoComanda = value;
                // Sorts the configuration's own list in place by Ordem ascending; with Ordem 3 and
                // 1 the comparison gives 2, so the item with Ordem 1 comes first.
                value?.ProdutosAdicionaisComanda?.Sort((item1, item2) => item1.Ordem - item2.Ordem);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Builds new lists on every read; a null configuration or product list yields an empty
        /// list.
        /// </summary>
        public List<List<ItemModel>> ProdutosAdicionaisAgrupadosPorDois => ItemModel.Agrupar(ConfiguracaoComanda?.ProdutosAdicionaisComanda, 2);
        public List<List<ItemModel>> ProdutosAdicionaisAgrupadosPorTres => ItemModel.Agrupar(ConfiguracaoComanda?.ProdutosAdicionaisComanda, 3);
        /// <summary>
        /// Uses Preco's indexers twice: today's DayOfWeek selects a key, and that key selects the
        /// price. With no Preco it falls back to the weighing's unit value.
        /// </summary>
        public decimal PrecoAtual => Preco != null ? Preco[Preco[System.DateTime.Now.DayOfWeek]] : Pesagem.ValorUnitario;
        /// <summary>
        /// For example 0.450 × 59.90 = 26.955, without rounding.
        /// </summary>
        public decimal Total => Pesagem.PesoAferido * PrecoAtual;
        public bool ExibirMensagemRodape => !string.IsNullOrEmpty(ConfiguracaoComanda.MensagemRodape);
        /// <summary>
        /// A count of 3 yields [1, 2, 3]; 0 yields an empty array, and a negative count makes
        /// Enumerable.Range throw.
        /// </summary>
        public int[] LinhasEmBranco => Enumerable.Range(1, ConfiguracaoComanda.QuantidadeLinhasEmBranco).ToArray();

        /// <summary>
        /// Null when barcode printing is off, so the template can skip the barcode section.
        /// </summary>
        public string CodigoBarras
        {
            get
            {
                if (!ConfiguracaoComanda.ImprimirCodigoBarras)
                    return null;

                return GerarCodigoBarras();
            }
        }

        public PesagemEntity Pesagem
        {
            get { return _pesagem; }
            private set
            {
                _pesagem = value;
                OnPropertyChanged();
            }
        }

        public PrecoEntity Preco
        {
            get { return _preco; }
            private set
            {
                _preco = value;
                OnPropertyChanged();
            }
        }

        public List<ComplementoComandaEntity> Complementos
        {
            get { return _complementos; }
            private set
            {
                _complementos = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Free only when quantity, weight and total are all exactly zero.
        /// </summary>
        public bool ComandaLivre => Pesagem.Quantidade == decimal.Zero && Pesagem.PesoAferido == decimal.Zero && Pesagem.Total == decimal.Zero;
        /// <summary>
        /// A non-zero weight with a zero total, for example 0.300 with a total of 0.
        /// </summary>
        public bool Gratis => Pesagem.PesoAferido != decimal.Zero && Pesagem.Total == decimal.Zero;
        public bool ModalidadePorQuilo => Pesagem.Modalidade == ModalidadePreco.PorQuilo;
        // ReSharper disable once UnusedMember.Global
        public ComandaClientesModel Clientes => _clientes ?? (_clientes = new ComandaClientesModel(this));

        private string GerarCodigoBarras()
        {
            // A null Codigo is passed as 0 through GetValueOrDefault.
            return CodigoBarrasHelper.GerarCodigoBarras(ConfiguracaoComanda.TemplateCodigo, Pesagem.Total, Pesagem.Quantidade, Pesagem.Numero, Pesagem.Codigo.GetValueOrDefault());
        }
    }

    public class ItemModel
    {
        private ItemModel(ProdutoAdicionalComandaEntity produtoAdicional)
        {
            Descricao = produtoAdicional.Descricao;
            ValorUnitario = produtoAdicional.ValorUnitario;
        }

        private ItemModel()
        {
        }

        public string Descricao { get; }
        public decimal? ValorUnitario { get; }
        /// <summary>
        /// Returns a new instance on each access, with a null Descricao and a null ValorUnitario.
        /// </summary>
        public static ItemModel Empty => new ItemModel();

        /// <summary>
        /// Sorts by Ordem and splits into rows of count items, padding the last row with Empty. For
        /// example, five products with count 2 give [[a,b],[c,d],[e,Empty]]. Null, empty input or a
        /// count of 0 give an empty list.
        /// </summary>
        public static List<List<ItemModel>> Agrupar(ObservableCollection<ProdutoAdicionalComandaEntity> produtosAdicionais, int count)
        {
            var retorno = new List<List<ItemModel>>();

            if (produtosAdicionais == null || produtosAdicionais.Count == 0 || count == 0)
                return retorno;

            var grupoAtual = new List<ItemModel>();

            foreach (var produtoAdicionalAtual in produtosAdicionais.OrderBy(o => o.Ordem))
            {
                // A full row is stored only when the next product arrives, so the last row is
                // still open after the loop.
                if (grupoAtual.Count == count)
                {
                    retorno.Add(grupoAtual);
                    grupoAtual = new List<ItemModel>();
                }

                grupoAtual.Add(new ItemModel(produtoAdicionalAtual));
            }

            if (grupoAtual.Count == 0) return retorno;

            retorno.Add(grupoAtual);
            // Padding after Add still changes the stored row, because the list is the same
            // reference.
            while (grupoAtual.Count < count)
                grupoAtual.Add(Empty);
            return retorno;
        }
    }
}
