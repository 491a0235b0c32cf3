/*
 * Reads weights from a serial-port scale: it opens the port from the saved configuration, then
 * polls by writing the model's request character and reading the text that arrived until
 * PlainTextHelper accepts it, and AfericaoModel then parses that text. A static lock serializes
 * open, read and close across all instances. AbrirPortaComunicacao must run first because it sets
 * the port name and configuration the other calls use. The Urano US20 model gets a slower read
 * that accumulates output and rebuilds a clean reading from noisy fragments.
 */
using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Dominio.Cadastro.Balanca.Afericao.Adapters;
using Dominio.Cadastro.Balanca.Afericao.Helpers;
using Dominio.Cadastro.Balanca.Afericao.Models;
using Dominio.Cadastro.Balanca.Configuracao.Entidades;
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using Cyriren.Legacy.SerialPort;
using Cyriren.Log;

namespace Dominio.Cadastro.Balanca.Afericao.Servicos
{
    public class ServicoAfericao : IServicoAfericao
    {
        /// <summary>
        /// Read once when the type initializes, so later changes to the setting have no effect in a
        /// running process.
        /// </summary>
        private static readonly bool HabilitarLogPesagens = string.Equals(ConfigurationManager.AppSettings["HabilitarLogPesagens"], "true", StringComparison.InvariantCultureIgnoreCase);

        private static readonly object Lock = new object();

        private static readonly Regex UranoPattern = new Regex("^\u001BT2\u001BB\u001BN0 +\\d,\\d+ kg|PESO L:  \\d+\\.\\d+kg");

        private static readonly Regex UranoComRuidosPattern = new Regex("[0-9?][?,][0-9?]{3}[ ?](kg|k\\?|\\?g)", RegexOptions.Multiline);

        private ConfiguracaoBalancaEntity _configuracao;
        private string _portName;

        /// <summary>
        /// Each access performs a fresh port read and, when enabled, a log entry.
        /// </summary>
        private string Output
        {
            get
            {
                var output = SerialPortManager.ReadExisting(_portName);
                if (HabilitarLogPesagens)
                {
                    RegistrarLogPesagem(output);
                }

                return output;
            }
        }

        public void AbrirPortaComunicacao(ConfiguracaoBalancaEntity configuracao)
        {
            lock (Lock)
            {
                var command = new OpenPortCommandAdapter(configuracao);
                _portName = command.PortName;
                _configuracao = configuracao;
                SerialPortManager.Open(command);
            }
        }

        public AfericaoModel ObterPesoAtual(decimal tara)
        {
            lock (Lock)
            {
                // Up to 40 write-read rounds; empty replies in the first four rounds are skipped
                // without validation, while later empty replies reach IsValid, where only models
                // that may answer blank accept them.
                for (var attempt = 0; attempt < 40; attempt++)
                {
                    EnviarComandoParaBalanca();

                    var plainText = LerPesoBalanca();
                    if (string.IsNullOrEmpty(plainText) && attempt < 4)
                    {
                        continue;
                    }

                    if (PlainTextHelper.IsValid(plainText, _configuracao.ModeloBalanca))
                    {
                        // tara becomes the model's plate tare, so the returned weight is net of
                        // it.
                        return new AfericaoModel(plainText, _configuracao.ModeloBalanca, tara, _configuracao.PesoMinimo);
                    }
                }

                // Null means no valid response arrived in 40 rounds.
                return null;
            }
        }

        public void FecharPortaComunicacao()
        {
            lock (Lock)
            {
                SerialPortManager.Close(_portName);
            }
        }

        private string LerPesoBalanca()
        {
            if (_configuracao.ModeloBalanca != ModeloBalanca.UranoUs20Bar2PopS)
            {
                // '?' characters are dropped for every model except the Urano US20, whose noise
                // handling needs them.
                return Output?.Replace("?", string.Empty);
            }

            return LerPesoUranoUs20Bar2PopS();
        }

        private string LerPesoUranoUs20Bar2PopS()
        {
            var builder = string.Empty;
            // Up to ten reads, 100 ms apart, appending to the text so a reply split across reads
            // can still match.
            for (var i = 0; i < 10; i++)
            {
                builder += Output;

                var plainText = RemoverRuidos(builder);
                if (UranoPattern.IsMatch(plainText))
                {
                    return plainText;
                }

                // Noisy fragments prompt another request, so more copies of the reading arrive for
                // RemoverRuidos to merge.
                if (UranoComRuidosPattern.IsMatch(builder))
                {
                    EnviarComandoParaBalanca();
                }

                Thread.Sleep(100);
            }

            // Falls back to the raw accumulated text, which PlainTextHelper may still accept
            // through its noisy-form alternative.
            return builder;
        }

        private static string RemoverRuidos(string plainText)
        {
            // Needs at least three noisy copies. Each copy is a digit, a separator and three
            // digits; each of the four slots keeps the first digit seen at its position, skipping
            // the separator. Example: '1,?50 kg', '?,2?0 kg' and '1,250 kg' fill to 1, 2, 5, 0 and
            // produce 'PESO L:  1.250kg', the form UranoHelper.PesoL parses.
            var matches = UranoComRuidosPattern.Matches(plainText);
            if (matches.Count < 3)
            {
                return plainText;
            }

            var values = new char[4];
            foreach (Match match in matches)
            {
                for (var i = 0; i < values.Length; i++)
                {
                    values[i] = char.IsDigit(values[i]) ? values[i] : match.Value[i + (i == 0 ? 0 : 1)];
                }
            }

            if (!values.All(char.IsDigit))
            {
                return plainText;
            }

            return $"PESO L:  {values[0]}.{values[1]}{values[2]}{values[3]}kg                      ";
        }

        private void EnviarComandoParaBalanca()
        {
            // Sends the model's request character, then waits 50 ms before the next read.
            SerialPortManager.Write(_portName, _configuracao.CaractereComunicacao.ToString(CultureInfo.InvariantCulture));
            Thread.Sleep(50);
        }

        private void RegistrarLogPesagem(string plainText)
        {
            // Null and empty output are logged as distinct markers, so the log shows which
            // occurred.
            if (plainText == null)
            {
                Cyriren.Log.LogService.Information($"LerPesoBalanca|{_portName}|<NULL>");
                return;
            }

            if (string.IsNullOrEmpty(plainText))
            {
                Cyriren.Log.LogService.Information($"LerPesoBalanca|{_portName}|<EMPTY>");
                return;
            }

            Cyriren.Log.LogService.Information($"LerPesoBalanca|{_portName}|{plainText}");
        }
    }
}
