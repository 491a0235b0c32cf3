/*
 * Holds one weighing result and, when built from raw text, parses it according to the scale model.
 * Each model routes to a regex or helper that extracts the reading, which then passes through the
 * PesoAtual setter, where readings below the minimum become zero; the getter subtracts the plate
 * tare. Instavel reports the unstable marker found in the text.
 */
using System;
using System.Text.RegularExpressions;
using Dominio.Cadastro.Balanca.Afericao.Helpers;
using Dominio.Cadastro.Balanca.Configuracao.Enum;
using Dominio.Cadastro.Balanca.Configuracao.Models;

namespace Dominio.Cadastro.Balanca.Afericao.Models
{
    public class AfericaoModel
    {
        /// <summary>
        /// These expressions capture the numeric part of each model's frame, sign included where
        /// the frame has one, so the generic parser doesn't see the framing characters.
        /// </summary>
        private static readonly Regex FilizolaCs15Regex = new Regex("[^-\\d]{2}(-?\\d{5})[^-\\d]{2}");
        private static readonly Regex BalmakElco15BRegex = new Regex("\\D(\\d{6})\\D");
        private static readonly Regex UpxAcqua15Regex = new Regex("\u0002([- ](\\d| ){5})(\\d| ){7}(\\d| ){7}\u0003");
        private static readonly Regex UranoUs31Bar2PopSRegex = new Regex("((\\s|-)\\d{2}\\.\\d{3})");
        /// <summary>
        /// Readings below this are stored as zero.
        /// </summary>
        private readonly decimal _pesoMinimo;
        /// <summary>
        /// Tare subtracted by the PesoAtual getter; ServicoAfericao passes its tara argument here.
        /// </summary>
        private readonly decimal _taxaPrato;

        private decimal _pesoAtual;

        /// <summary>
        /// The chained constructor runs first, so _pesoMinimo and _taxaPrato are set before any
        /// parse writes PesoAtual; a model with no case below leaves the weight zero and Instavel
        /// false.
        /// </summary>
        public AfericaoModel(string plainText, ModeloBalanca modelo, decimal taxaPrato, decimal pesoMinimo) : this(taxaPrato, pesoMinimo)
        {
            switch (modelo)
            {
                // These models use the generic parse: first numeric token divided by 1000.
                case ModeloBalanca.ElginDp15Plus:
                case ModeloBalanca.ElginSa110:
                case ModeloBalanca.FilizolaPlurisTop6:
                case ModeloBalanca.ToledoPrix3:
                case ModeloBalanca.ToledoPrix3Light:
                case ModeloBalanca.ToledoPrix3Fit:
                case ModeloBalanca.UpxEa32:
                {
                    ProcessarPlainText(plainText, 0, 1000);
                    break;
                }

                case ModeloBalanca.FilizolaCs15:
                {
                    ProcessarFilizolaCs15(plainText);
                    break;
                }

                case ModeloBalanca.UpxWindC3:
                {
                    ProcessarUpxWindC3(plainText);
                    break;
                }

                case ModeloBalanca.UpxAcqua15:
                {
                    ProcessarUpxAcqua15(plainText);
                    break;
                }

                case ModeloBalanca.UranoUs20Bar2PopS:
                {
                    UranoUs20Bar2PopS(plainText);
                    break;
                }

                case ModeloBalanca.UranoUs31Bar2PopS:
                {
                    UranoUs31Bar2PopS(plainText);
                    break;
                }

                case ModeloBalanca.MagnaLpcr20:
                {
                    MagnaLpcr20(plainText);
                    break;
                }

                case ModeloBalanca.BalmakElco15B:
                {
                    BalmakElco15B(plainText);
                    break;
                }
            }

            PlainText = plainText;
        }

        public AfericaoModel(decimal taxaPrato, decimal pesoMinimo)
        {
            _taxaPrato = taxaPrato;
            _pesoMinimo = pesoMinimo;
        }

        public bool Instavel { get; set; }

        /// <summary>
        /// Example with _pesoMinimo 0.05 and _taxaPrato 0.2: setting 0.75 stores 0.75 and reads
        /// back 0.55; setting 0.03 stores zero; setting 0.15 reads back zero because the getter
        /// floors at zero.
        /// </summary>
        public decimal PesoAtual
        {
            get => Math.Max(_pesoAtual - _taxaPrato, decimal.Zero);
            // Negative values are never stored, even when the minimum itself is negative.
            set => _pesoAtual = value >= _pesoMinimo ? Math.Max(value, decimal.Zero) : decimal.Zero;
        }

        public string PlainText { get; set; }

        public string PrettyMessage => $"Peso: {PesoAtual}Kg{Environment.NewLine}PlainText: {PlainText}";

        public bool Igual(decimal peso)
        {
            // Tolerance is 0.0006: 1.2345 and 1.2350 count as equal, 1.2345 and 1.2352 do not.
            return Math.Abs(PesoAtual - peso) <= 0.000_600M;
        }

        private void ProcessarPlainText(string plainText, int index, int correcao)
        {
            // Instavel is checked on the text passed in, which for the regex-based models is only
            // the captured group.
            Instavel = plainText.Contains("III");
            PesoAtual = AfericaoHelper.ProcessarPlainText(plainText, index, correcao);
        }

        private void ProcessarFilizolaCs15(string plainText)
        {
            var match = FilizolaCs15Regex.Match(plainText);
            if (!match.Success)
            {
                return;
            }

            // Group 1 is an optional minus plus five digits; a negative reading leaves
            // AfericaoHelper negative and the setter turns it into zero.
            ProcessarPlainText(match.Groups[1].Value, 0, 1000);
        }

        private void ProcessarUpxWindC3(string plainText)
        {
            var afericaoUpxWindC3 = AfericaoUpxWindC3.Build(plainText);
            if (afericaoUpxWindC3 == null)
            {
                // When Build returns null, the whole text goes through the generic parse instead.
                ProcessarPlainText(plainText, 0, 1000);
                return;
            }

            Instavel = afericaoUpxWindC3.Instavel;
            PesoAtual = afericaoUpxWindC3.PesoAferido;
        }

        private void ProcessarUpxAcqua15(string plainText)
        {
            Instavel = plainText.Contains("III") || plainText.Contains("NNN");
            var match = UpxAcqua15Regex.Match(plainText);
            if (!match.Success)
            {
                // If the frame doesn't match, the weight stays zero.
                return;
            }

            ProcessarPlainText(match.Groups[1].Value, 0, 1000);
        }

        private void UranoUs20Bar2PopS(string plainText)
        {
            // This model's parser reports no instability, so the flag is fixed false.
            Instavel = false;
            PesoAtual = UranoHelper.ProcessarPlainText(plainText);
        }

        private void UranoUs31Bar2PopS(string plainText)
        {
            Instavel = plainText.Contains("III") || plainText.Contains("NNN");
            var match = UranoUs31Bar2PopSRegex.Match(plainText);
            if (!match.Success)
            {
                return;
            }

            ProcessarPlainText(match.Groups[1].Value, 0, 1000);
        }

        private void MagnaLpcr20(string plainText)
        {
            // No stability flag is read for this model; NEG. readings come back as zero from
            // MagnaHelper.
            Instavel = false;
            PesoAtual = MagnaHelper.ProcessarPlainText(plainText);
        }

        private void BalmakElco15B(string plainText)
        {
            // Example: 'X001250Y' captures 001250, parsed as 1250 / 1000 = 1.25.
            var match = BalmakElco15BRegex.Match(plainText);
            if (!match.Success)
            {
                return;
            }

            ProcessarPlainText(match.Groups[1].Value, 0, 1000);
        }
    }
}
