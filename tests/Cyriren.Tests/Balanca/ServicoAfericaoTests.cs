/*
 * Reads weights through ServicoAfericao from a Python scale emulator reached over serial port
 * COM1. Aferir starts the emulator with the model, the weight text and any extra options, and
 * waits for its "pronta" line. It then opens the port with a fixed 9600-baud 8N1 configuration and
 * takes one reading with the given tare. Nested finally blocks close the port and kill the
 * emulator afterwards, so each reading uses its own emulator process and its own port session.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Afericao.Servicos;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using Xunit;

namespace Cyriren.Tests.Balanca
{
    // Reads through the serial port from the scale stand-in (stubs/Balanca), linked as ./COM1.
    public class ServicoAfericaoTests
    {
        /// <summary>
        /// Tare is subtracted: 0.850 − 0.1 gives 0.75, and 3.456 − 0.456 gives 3. A reading of
        /// 0.040, below the configured PesoMinimo of 0.05, reads as 0, and so does a negative
        /// reading of −0.300. The option strings go to the emulator unchanged.
        /// </summary>
        [Theory]
        [InlineData(ModeloBalanca.ToledoPrix3, "1.234", 0, 1.234)]
        [InlineData(ModeloBalanca.FilizolaCs15, "0.850", 0.1, 0.75)]
        [InlineData(ModeloBalanca.UpxAcqua15, "0.502", 0, 0.502)]
        [InlineData(ModeloBalanca.UpxWindC3, "2.010", 0.01, 2)]
        [InlineData(ModeloBalanca.UranoUs31Bar2PopS, "1.500", 0, 1.5)]
        [InlineData(ModeloBalanca.MagnaLpcr20, "0.733", 0, 0.733)]
        [InlineData(ModeloBalanca.BalmakElco15B, "3.456", 0.456, 3)]
        [InlineData(ModeloBalanca.UranoUs20Bar2PopS, "1.234", 0, 1.234, "--ruido")]
        [InlineData(ModeloBalanca.ToledoPrix3, "0.040", 0, 0)]
        [InlineData(ModeloBalanca.UpxAcqua15, "-0.300", 0, 0)]
        [InlineData(ModeloBalanca.ToledoPrix3, "0.600", 0, 0.6, "--vazias", "3")]
        public void LePesoDeCadaModelo(ModeloBalanca modelo, string peso, double tara, double esperado, params string[] opcoes)
        {
            // Attribute arguments cannot be decimal constants, so the tare and the expected weight
            // arrive as double and are converted here.
            var afericao = Aferir(modelo, peso, (decimal)tara, opcoes);

            Assert.Equal((decimal)esperado, afericao.PesoAtual);
            Assert.False(afericao.Instavel);
        }

        [Fact]
        public void RespostaInstavel()
        {
            Assert.True(Aferir(ModeloBalanca.UpxAcqua15, "1", 0, "--instavel").Instavel);
        }

        [Fact]
        public void UranoLidoAntesDosEspacosQueSeguemOPeso()
        {
            // the reading ends as soon as "PESO L:  <peso>kg" has arrived, before the spaces that follow it
            Assert.Equal(1.234M, new AfericaoModel("PESO L:  1.234kg", ModeloBalanca.UranoUs20Bar2PopS, 0, 0.05M).PesoAtual);
        }

        [Fact]
        public void FecharLiberaAPorta()
        {
            // The second reading opens COM1 again, so it only succeeds when the first
            // FecharPortaComunicacao has released the port.
            Assert.Equal(0.25M, Aferir(ModeloBalanca.ToledoPrix3, "0.25", 0).PesoAtual);
            Assert.Equal(0.5M, Aferir(ModeloBalanca.ToledoPrix3, "0.5", 0).PesoAtual);
        }

        private static AfericaoModel Aferir(ModeloBalanca modelo, string peso, decimal tara, params string[] opcoes)
        {
            var configuracao = new ConfiguracaoBalancaEntity
            {
                ModeloBalanca = modelo, Porta = Porta.Com1, Paridade = Parity.None, DataBits = DataBits.Oito,
                StopBits = StopBits.One, TaxaTransmissao = TaxaTransmissao.NoveMilSeiscentos, PesoMinimo = 0.05M
            };
            var script = Path.Combine(Raiz(), "stubs", "Balanca", "balanca.py");
            var argumentos = $"\"{script}\" --porta COM1 --modelo {modelo} --peso {peso} " +
                             $"--caractere {(int)configuracao.CaractereComunicacao} {string.Join(" ", opcoes)}";
            using (var balanca = Process.Start(new ProcessStartInfo("python3", argumentos)
                   { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                try
                {
                    // The emulator prints "pronta" first, and the port is opened only after that
                    // line arrives.
                    Assert.Equal("pronta", balanca.StandardOutput.ReadLine());
                    var servico = new ServicoAfericao();
                    servico.AbrirPortaComunicacao(configuracao);
                    try
                    {
                        return servico.ObterPesoAtual(tara);
                    }
                    finally
                    {
                        servico.FecharPortaComunicacao();
                    }
                }
                finally
                {
                    // Runs even when an assertion or the reading fails, so no emulator is left
                    // holding the port for the next case.
                    balanca.Kill();
                    balanca.WaitForExit();
                }
            }
        }

        private static string Raiz()
        {
            var pasta = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test binaries folder until it finds one that contains Cyriren.sln.
            // If no ancestor has that file, Parent becomes null and the loop throws.
            while (!File.Exists(Path.Combine(pasta.FullName, "Cyriren.sln")))
            {
                pasta = pasta.Parent;
            }

            return pasta.FullName;
        }
    }
}
