/*
 * Exposes three toggles backed by app settings: a simulated scale, a simulated printer, and
 * truncation of weighed values. Each toggle starts from its key in AppSettings, read once when the
 * view model is created. Each setter stores the field and then writes the new value back through
 * AppSettingsHelper under the same key.
 */
using System;
using System.Configuration;

using Cyriren.Helpers;
using Cyriren.Wpf.ViewModel;

namespace Cyriren.Application.Configuracoes.Configuracoes.ViewModel
{
    public class ConfiguracoesViewModel : BaseViewModel
    {
        /// <summary>
        /// Only the text true, in any casing, turns a toggle on, and a missing key reads as null,
        /// which gives false.
        /// </summary>
        private bool _truncarValorAferidoBalanca = string.Equals(
            ConfigurationManager.AppSettings["TruncarValorAferidoBalanca"], "true",
            StringComparison.InvariantCultureIgnoreCase);

        private bool _utilizarBalancaVirtual = string.Equals(ConfigurationManager.AppSettings["MockBalanca"], "true",
            StringComparison.InvariantCultureIgnoreCase);

        private bool _utilizarImpressoraVirtual = string.Equals(ConfigurationManager.AppSettings["MockImpressora"],
            "true", StringComparison.InvariantCultureIgnoreCase);

        public bool UtilizarBalancaVirtual
        {
            get => _utilizarBalancaVirtual;
            set
            {
                _utilizarBalancaVirtual = value;
                // The field changes first, and then the value is persisted under the key
                // MockBalanca.
                AppSettingsHelper.Set("MockBalanca", value);
            }
        }

        public bool UtilizarImpressoraVirtual
        {
            get => _utilizarImpressoraVirtual;
            set
            {
                _utilizarImpressoraVirtual = value;
                AppSettingsHelper.Set("MockImpressora", value);
            }
        }

        public bool TruncarValorAferidoBalanca
        {
            get => _truncarValorAferidoBalanca;
            set
            {
                _truncarValorAferidoBalanca = value;
                // Same pattern as the other toggles, persisted under TruncarValorAferidoBalanca.
                AppSettingsHelper.Set("TruncarValorAferidoBalanca", value);
            }
        }

    }
}
