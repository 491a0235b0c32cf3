using System;

namespace Dominio.Ativacao.Entidades
{
    /// <summary>
    /// Licença desta máquina como o servidor de licenças a devolveu; só o servidor a cria.
    /// </summary>
    public class AtivacaoEntity
    {
        /// <summary>FingerPrint.Id da máquina licenciada.</summary>
        public string Id { get; set; }

        /// <summary>Último dia de uso; nulo quando a licença não expira.</summary>
        public DateTime? DataExpiracao { get; set; }

        public bool LicencaVitalicia => !DataExpiracao.HasValue;

        public string Expiracao => LicencaVitalicia ? "Vitalícia" : DataExpiracao.Value.ToString("dd/MM/yyyy");

        public bool Valida => LicencaVitalicia || DataExpiracao.Value.Date >= DateTime.Today;
    }
}
