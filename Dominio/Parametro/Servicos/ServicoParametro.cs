/*
 * Reads and writes typed settings through the parameter repository, storing every value as a
 * string under a key. Each read overload loads the entity by key and returns its caller's fallback
 * if nothing is found. It decrypts Valor with the class key when Criptografado is set, then parses
 * the text into a string, DateTime, bool or Color. The typed Salvar overloads turn the value into
 * text and pass it to the string overload. That overload alone validates and saves.
 */
using System;
using System.Windows.Media;
using Dominio.Parametro.Entidades;
using Dominio.Parametro.Repositorios;
using FluentValidation;
using Cyriren.Helpers;

namespace Dominio.Parametro.Servicos
{
    public class ServicoParametro : IServicoParametro
    {
        /// <summary>
        /// One fixed key is used for every decryption in this class.
        /// </summary>
        private const string Key = "<PARAMETER_ENCRYPTION_KEY>";
        private readonly IRepositorioParametro _repositorioParametro;
        private readonly IValidator<ParametroEntity> _validator;

        public ServicoParametro(IValidator<ParametroEntity> validator,
                                IRepositorioParametro repositorioParametro)
        {
            _validator = validator;
            _repositorioParametro = repositorioParametro;
        }

        public string ObterPorChave(string chave,
                                    string valorPadrao = null)

        {
            var parametro = _repositorioParametro.ObterPorChave(chave: chave);
            // A missing key gives back the fallback, which is null when none is passed.
            if (parametro == null) return valorPadrao;
            if (!parametro.Criptografado) return parametro.Valor;
            return StringCipher.Decrypt(input: parametro.Valor,
                                        key: Key);
        }

        public DateTime ObterPorChave(string chave,
                                      DateTime valorPadrao = default)

        {
            var parametro = _repositorioParametro.ObterPorChave(chave: chave);
            if (parametro == null) return valorPadrao;
            var valor = parametro.Criptografado
                            ? StringCipher.Decrypt(input: parametro.Valor,
                                                   key: Key)
                            : parametro.Valor;
            // If the text cannot be read as a date, the fallback is returned and no exception is
            // thrown. Values written by the DateTime Salvar use the round-trip "O" format, which
            // TryParse accepts.
            if (!DateTime.TryParse(s: valor,
                                   result: out var dateTime))
                return valorPadrao;

            return dateTime;
        }

        public bool ObterPorChave(string chave,
                                  bool valorPadrao = default)

        {
            var parametro = _repositorioParametro.ObterPorChave(chave: chave);
            if (parametro == null) return valorPadrao;
            var valor = parametro.Criptografado
                            ? StringCipher.Decrypt(input: parametro.Valor,
                                                   key: Key)
                            : parametro.Valor;
            // bool.TryParse ignores case and surrounding whitespace, so the "True"/"False" text
            // written by Salvar reads back correctly. Any other text returns the fallback.
            if (!bool.TryParse(value: valor,
                               result: out var boolean))
                return valorPadrao;

            return boolean;
        }

        public Color ObterPorChave(string chave,
                                   Color valorPadrao = default)

        {
            var parametro = _repositorioParametro.ObterPorChave(chave: chave);
            if (parametro == null) return valorPadrao;
            var valor = parametro.Criptografado
                            ? StringCipher.Decrypt(input: parametro.Valor,
                                                   key: Key)
                            : parametro.Valor;
            // ColorHelper receives the fallback so that it can use it when the text is not a
            // color.
            return ColorHelper.Parse(value: valor,
                                     defaultColor: valorPadrao);
        }

        public void Salvar(string chave,
                           string valor,
                           bool criptografar = default)

        {
            // A new entity is built on each call. The repository's Salvar decides whether this
            // inserts a row or updates the one stored under the key.
            var parametro = new ParametroEntity
            {
                Chave = chave,
                Valor = valor,
                Criptografado = criptografar
            };
            // This rejects an empty key, a key longer than 50 characters, or an empty value by
            // throwing a ValidationException, before anything is written.
            _validator.ValidateAndThrow(instance: parametro);
            _repositorioParametro.Salvar(entity: parametro);
        }

        public void Salvar(string chave,
                           DateTime valor,
                           bool criptografar = default)

        {
            // The "O" format keeps full precision and the DateTimeKind, so the DateTime
            // ObterPorChave can parse the text back.
            Salvar(chave: chave,
                   valor: valor.ToString("O"),
                   criptografar: criptografar);
        }

        public void Salvar(string chave,
                           bool valor,
                           bool criptografar = default)

        {
            Salvar(chave: chave,
                   valor: valor.ToString(),
                   criptografar: criptografar);
        }

        public void Salvar(string chave,
                           Color valor,
                           bool criptografar = default)

        {
            Salvar(chave: chave,
                   valor: ColorHelper.ToString(value: valor),
                   criptografar: criptografar);
        }
    }
}
