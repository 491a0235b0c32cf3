/*
 * Tests the price, company and terminal-configuration validators, and the audio resources for each
 * voice. Each validator theory starts from an entity that passes, then breaks the one field named
 * by erro; a null erro keeps the entity valid. The price validator is built with a repository stub
 * whose only working member returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using Dominio.Cadastro.Empresa.Entidades;
using Dominio.Cadastro.Empresa.Validators;
using Dominio.Cadastro.Preco.Entidades;
using Dominio.Cadastro.Preco.Repositorios;
using Dominio.Cadastro.Preco.Validators;
using Dominio.Cadastro.Terminal.Configuracao.Entidades;
using Dominio.Cadastro.Terminal.Configuracao.Enum;
using Dominio.Cadastro.Terminal.Configuracao.Validators;
using Dominio.Resources;
using Xunit;

namespace Cyriren.Tests.Dominio
{
    public class CadastrosTests
    {
        /// <summary>
        /// Both inverted-range cases set the start at 13h, after the 12h end. The entity fails when
        /// per-hour prices are on and passes when they are off, so ranges are only checked when
        /// they are in use.
        /// </summary>
        [Theory]
        [InlineData(null, true)]
        [InlineData("Titulo", false)]
        [InlineData("PrecoComum", false)]
        [InlineData("ValorAVontade", false)]
        [InlineData("CodigoSemValor", false)]
        [InlineData("HorarioInvertido", false)]
        [InlineData("HorarioInvertidoSemUsoPorHorario", true)]
        public void ValidadorDoPreco(string erro, bool valido)
        {
            var preco = PrecoTests.Preco();
            // Inicio and Fim are time-of-day ticks, here 0h to 12h. Every range value is set to 1
            // so that the range itself passes.
            var horario = new PrecoHorarioEntity { Preco = preco, Inicio = 0, Fim = TimeSpan.FromHours(12).Ticks, PrecoComum = 1, PrecoEspecial = 1, PrecoEspecial2 = 1,
                                                   ValorAVontadeDiaComum = 1, ValorAVontadeDiaEspecial = 1, ValorAVontadeDiaEspecial2 = 1 };
            preco.Horarios.Add(horario);
            preco.UtilizarPrecosPorHorario = true;
            switch (erro)
            {
                case "Titulo": preco.Titulo = ""; break;
                case "PrecoComum": preco.PrecoComum = 0; break;
                case "ValorAVontade": preco.ValorAVontadeDiaEspecial2 = 0; break;
                // UtilizarCodigo is turned on while the codes keep their initial values.
                case "CodigoSemValor": preco.UtilizarCodigo = true; break;
                case "HorarioInvertido": horario.Inicio = TimeSpan.FromHours(13).Ticks; break;
                case "HorarioInvertidoSemUsoPorHorario": horario.Inicio = TimeSpan.FromHours(13).Ticks; preco.UtilizarPrecosPorHorario = false; break;
            }

            Assert.Equal(valido, new PrecoEntityValidator(new PrecoHorarioEntityValidator(), new SemOutrosPrecos()).Validate(preco).IsValid);
        }

        /// <summary>
        /// Only ObterLista() answers; any other call throws NotImplementedException and fails the
        /// test.
        /// </summary>
        private class SemOutrosPrecos : IRepositorioPreco
        {
            public List<PrecoEntity> ObterLista() => new List<PrecoEntity>();
            public PrecoEntity ObterPorId(Guid id) => throw new NotImplementedException();
            public PrecoEntity ObterPrecoPadrao() => throw new NotImplementedException();
            public List<PrecoEntity> ObterLista(string query) => throw new NotImplementedException();
            public void Salvar(PrecoEntity entity) => throw new NotImplementedException();
            public void Excluir(Guid id) => throw new NotImplementedException();
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("Nome", false)]
        [InlineData("Estado", false)]
        [InlineData("Email", false)]
        public void ValidadorDaEmpresa(string erro, bool valido)
        {
            // Empty EnderecoNumero and Cep are part of the passing baseline. The failing cases use
            // "SPX", a three-letter state, and an e-mail of 151 characters.
            var empresa = new EmpresaEntity { Nome = "Minha empresa", Endereco = "Rua A", EnderecoNumero = "", Bairro = "Centro", Cidade = "São Paulo", Estado = "SP", Cep = "" };
            switch (erro)
            {
                case "Nome": empresa.Nome = ""; break;
                case "Estado": empresa.Estado = "SPX"; break;
                case "Email": empresa.Email = new string('a', 151); break;
            }

            Assert.Equal(valido, new EmpresaEntityValidator().Validate(empresa).IsValid);
        }

        [Theory]
        [InlineData(null, true)]
        [InlineData("FraseInicial", false)]
        [InlineData("Voz", false)]
        [InlineData("InformacaoTotalPesagem", false)]
        public void ValidadorDaConfiguracaoDoTerminal(string erro, bool valido)
        {
            // Voz and InformacaoTotalPesagem keep the entity's initial values, and those values
            // pass. Setting InformacaoTotalPesagem to default, or Voz to the undefined value 99,
            // fails.
            var configuracao = new ConfiguracaoTerminalEntity { FraseInicial = "Coloque o prato", FrasePesagem = "Aguarde", FraseFinal = "Bom apetite" };
            switch (erro)
            {
                case "FraseInicial": configuracao.FraseInicial = ""; break;
                case "Voz": configuracao.Voz = (Voz)99; break;
                case "InformacaoTotalPesagem": configuracao.InformacaoTotalPesagem = default; break;
            }

            Assert.Equal(valido, new ConfiguracaoTerminalEntityValidator().Validate(configuracao).IsValid);
        }

        // Cada voz do terminal tem os seus dois áudios nos recursos (lidos pelo AudioHelper).
        [Fact]
        public void AudiosDeCadaVoz()
        {
            // Audios is read from the assembly that holds ModelosComanda.
            var audios = new ResourceManager("Dominio.Resources.Audios", typeof(ModelosComanda).Assembly);
            // For every Voz member and for both moments, a resource such as Voz{voz}Pesagem must
            // exist and begin with the RIFF header of a WAV file.
            foreach (Voz voz in Enum.GetValues(typeof(Voz)))
            foreach (var momento in new[] { "Pesagem", "Final" })
                using (var audio = audios.GetStream($"Voz{voz}{momento}"))
                    Assert.Equal("RIFF", new StreamReader(audio).ReadToEnd().Substring(0, 4));
        }
    }
}
