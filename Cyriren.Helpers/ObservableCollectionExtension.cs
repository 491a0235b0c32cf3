/*
 * Sorts an ObservableCollection in place by selection. Each pass finds the first smallest
 * remaining item and moves it to position i, so items that compare equal keep their order.
 */
using System;
using System.Collections.ObjectModel;

namespace Cyriren.Helpers
{
    public static class ObservableCollectionExtension
    {
        /// <summary>Ordena no próprio lugar (estável), movendo os itens para a tela acompanhar.</summary>
        public static void Sort<T>(this ObservableCollection<T> colecao, Comparison<T> comparacao)
        {
            for (var i = 0; i < colecao.Count - 1; i++)
            {
                var menor = i;
                for (var j = i + 1; j < colecao.Count; j++)
                    if (comparacao(colecao[j], colecao[menor]) < 0) menor = j;
                if (menor != i) colecao.Move(menor, i);
            }
        }
    }
}
