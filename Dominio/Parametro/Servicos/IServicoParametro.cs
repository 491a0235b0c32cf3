/*
 * Service contract for reading and writing parameters by key as text, dates, flags or WPF colors.
 * Each type has its own overload with an optional default value, and a save can ask for the stored
 * value to be encrypted.
 */
using System;
using System.Windows.Media;

namespace Dominio.Parametro.Servicos
{
    public interface IServicoParametro
    {
        string ObterPorChave(string chave, string valorPadrao = null);

        DateTime ObterPorChave(string chave, DateTime valorPadrao = default);

        bool ObterPorChave(string chave, bool valorPadrao = default);

        Color ObterPorChave(string chave, Color valorPadrao = default);

        void Salvar(string chave, string valor, bool criptografar = default);

        void Salvar(string chave, DateTime valor, bool criptografar = default);

        void Salvar(string chave, bool valor, bool criptografar = default);

        void Salvar(string chave, Color valor, bool criptografar = default);
    }
}
