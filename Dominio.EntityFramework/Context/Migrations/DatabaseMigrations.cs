using System.Data.Entity;
using System.Linq;

namespace Dominio.EntityFramework.Context.Migrations
{
    public static class DatabaseMigrations
    {
        /// <summary>
        /// The flag is set before the first script runs. If that run fails partway, later contexts
        /// in the same process still return at once without retrying.
        /// </summary>
        private static bool _applied;

        public static void RunMigrations(this Database database)
        {
            if (_applied)
            {
                return;
            }

            _applied = true;

            // SQLite only allows adding a NOT NULL column with a non-null default, so existing
            // rows receive 0 here.
            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoBalanca",
                "TaraPrato",
            @"ALTER TABLE ConfiguracaoBalanca ADD COLUMN TaraPrato DECIMAL NOT NULL DEFAULT 0;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "Tara",
            @"ALTER TABLE Precos ADD COLUMN Tara DECIMAL NOT NULL DEFAULT 0;"
            );

            // Adds the second special price column and fills it from PrecoEspecial. For example, a
            // row with PrecoEspecial 12.5 gets PrecoEspecial2 12.5 instead of the default 0, and
            // because the column guard wraps the whole script, the copy never runs again.
            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "PrecoEspecial2",
            @"ALTER TABLE Precos ADD COLUMN PrecoEspecial2 DECIMAL NOT NULL DEFAULT 0;
                        UPDATE Precos SET PrecoEspecial2 = PrecoEspecial;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "ValorAVontadeDiaEspecial2",
            @"ALTER TABLE Precos ADD COLUMN ValorAVontadeDiaEspecial2 DECIMAL NOT NULL DEFAULT 0;
                        UPDATE Precos SET ValorAVontadeDiaEspecial2 = ValorAVontadeDiaEspecial;"
            );

            // The INT column has no NOT NULL, so it is nullable, and rows whose CodigoDiaEspecial
            // is null keep null after the copy.
            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "CodigoDiaEspecial2",
            @"ALTER TABLE Precos ADD COLUMN CodigoDiaEspecial2 INT;
                        UPDATE Precos SET CodigoDiaEspecial2 = CodigoDiaEspecial;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "CodigoAVontadeDiaEspecial2",
            @"ALTER TABLE Precos ADD COLUMN CodigoAVontadeDiaEspecial2 INT;
                        UPDATE Precos SET CodigoAVontadeDiaEspecial2 = CodigoAVontadeDiaEspecial;"
            );

            // The same four columns are repeated for the time-slot price table, each filled from
            // its first-variant column.
            database.RunScriptIfColumnDoesNotExist(
                "PrecosHorarios",
                "PrecoEspecial2",
            @"ALTER TABLE PrecosHorarios ADD COLUMN PrecoEspecial2 DECIMAL NOT NULL DEFAULT 0;
                        UPDATE PrecosHorarios SET PrecoEspecial2 = PrecoEspecial;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "PrecosHorarios",
                "ValorAVontadeDiaEspecial2",
            @"ALTER TABLE PrecosHorarios ADD COLUMN ValorAVontadeDiaEspecial2 DECIMAL NOT NULL DEFAULT 0;
                        UPDATE PrecosHorarios SET ValorAVontadeDiaEspecial2 = ValorAVontadeDiaEspecial;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "PrecosHorarios",
                "CodigoDiaEspecial2",
            @"ALTER TABLE PrecosHorarios ADD COLUMN CodigoDiaEspecial2 INT;
                        UPDATE PrecosHorarios SET CodigoDiaEspecial2 = CodigoDiaEspecial;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "PrecosHorarios",
                "CodigoAVontadeDiaEspecial2",
            @"ALTER TABLE PrecosHorarios ADD COLUMN CodigoAVontadeDiaEspecial2 INT;
                        UPDATE PrecosHorarios SET CodigoAVontadeDiaEspecial2 = CodigoAVontadeDiaEspecial;"
            );

            // With the default of 1, existing printer configurations read as having paper cutting
            // turned on.
            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoImpressora",
                "CortarPapelAoFinalDaImpressao",
            @"ALTER TABLE ConfiguracaoImpressora ADD COLUMN CortarPapelAoFinalDaImpressao BIT NOT NULL DEFAULT 1;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "InformacaoTotalPesagem",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN InformacaoTotalPesagem INT NOT NULL DEFAULT 1;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "ModoJanela",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN ModoJanela BIT NOT NULL DEFAULT 0;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "UsarAudioPesagemCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN UsarAudioPesagemCustomizado BIT NOT NULL DEFAULT 0;"
            );

            // This width matches HasMaxLength(260) in ConfiguracaoTerminalConfiguration. The
            // paired BLOB columns are nullable and stay null until a value is saved.
            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "NomeArquivoAudioPesagemCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN NomeArquivoAudioPesagemCustomizado NVARCHAR (260);"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "AudioPesagemCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN AudioPesagemCustomizado BLOB;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "UsarAudioFinalCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN UsarAudioFinalCustomizado BIT NOT NULL DEFAULT 0;"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "NomeArquivoAudioFinalCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN NomeArquivoAudioFinalCustomizado NVARCHAR (260);"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoTerminal",
                "AudioFinalCustomizado",
            @"ALTER TABLE ConfiguracaoTerminal ADD COLUMN AudioFinalCustomizado BLOB;"
            );

            database.RunScriptIfTableDoesNotExist(
                "ConfiguracaoMenew",
            @"CREATE TABLE ConfiguracaoMenew (
                            Id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
                            Habilitado BIT NOT NULL,
                            Login NVARCHAR (200),
                            Senha NVARCHAR (200),
                            Store NVARCHAR (200) 
                        );"
            );

            database.RunScriptIfTableDoesNotExist(
                "ComplementoComanda",
            @"CREATE TABLE ComplementoComanda (
                            Id UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
                            Titulo NVARCHAR (200) NOT NULL,
                            Ordem INT NOT NULL,
                            Template NVARCHAR NOT NULL,
                            Ativo BIT NOT NULL
                        );"
            );

            database.RunScriptIfColumnDoesNotExist(
                "ConfiguracaoBalanca",
                "PesoMinimo",
            @"ALTER TABLE ConfiguracaoBalanca ADD COLUMN PesoMinimo DECIMAL NOT NULL DEFAULT 0;"
            );

            // The column is nullable, and existing rows receive the default text literally,
            // including the %T token, which this file does not interpret.
            database.RunScriptIfColumnDoesNotExist(
                "Precos",
                "TituloAVontade",
            @"ALTER TABLE Precos ADD COLUMN TituloAVontade NVARCHAR (200) NULL DEFAULT '%T à vontade'"
            );

            database.RunScriptIfColumnDoesNotExist(
                "Empresa",
                "LogoComanda",
            @"ALTER TABLE Empresa ADD COLUMN LogoComanda BLOB;"
            );

            // The flag column is a one-shot marker, because adding it triggers the template update
            // exactly once. The update adds a centered logo tag and a CR LF line break in front of
            // templates titled Modelo 01 to Modelo 07 whose lowercased text has no <logo yet. For
            // example, a Modelo 03 template "ABC" becomes the logo line followed by "ABC", and
            // other titles are left as they are. Every row is then flagged 1.
            database.RunScriptIfColumnDoesNotExist(
                "ModeloComanda",
                "LogoTagMigrada",
            @"ALTER TABLE ModeloComanda ADD COLUMN LogoTagMigrada BIT NOT NULL DEFAULT 0;
                  UPDATE ModeloComanda
                     SET Template = '<logo align=""center"" />' || char(13) || char(10) || Template
                   WHERE Titulo IN ('Modelo 01', 'Modelo 02', 'Modelo 03', 'Modelo 04', 'Modelo 05', 'Modelo 06', 'Modelo 07')
                     AND lower(Template) NOT LIKE '%<logo%';
                  UPDATE ModeloComanda SET LogoTagMigrada = 1;"
            );
        }

        private static void RunScriptIfTableDoesNotExist(this Database database, string table, string script)
        {
            if (database.SqlQuery<int>($"SELECT 1 FROM pragma_table_info('{table}')").Any())
            {
                return;
            }

            database.ExecuteSqlCommand(script);
        }

        /// <summary>
        /// The same check narrowed by name. SQLite's = compares text case-sensitively, so the
        /// column argument has to match the stored spelling exactly.
        /// </summary>
        private static void RunScriptIfColumnDoesNotExist(this Database database, string table, string column, string script)
        {
            if (database.SqlQuery<int>($"SELECT 1 FROM pragma_table_info('{table}') WHERE name = '{column}'").Any())
            {
                return;
            }

            database.ExecuteSqlCommand(script);
        }
    }
}
