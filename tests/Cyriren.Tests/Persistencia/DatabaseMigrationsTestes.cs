/*
 * Builds a database in an older schema directly through SQLite, then runs the application's
 * migrations on it twice. It checks the new columns and tables with their defaults and copied
 * values, and that earlier data survives. BancoAntigo is a bare context over that file, used only
 * to reach Database for RunMigrations. Running twice checks that a repeat run changes nothing
 * more, such as adding the logo line to the template again.
 */
using System;
using System.Data.Entity;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using Dominio.EntityFramework.Context;
using Dominio.EntityFramework.Context.Migrations;
using Xunit;

namespace Cyriren.Tests.Persistencia
{
    [Collection("Persistencia")]
    public class DatabaseMigrationsTestes
    {
        /// <summary>
        /// Takes the same EF configuration type as the application's context.
        /// </summary>
        [DbConfigurationType(typeof(AppDbConfiguration))]
        private class BancoAntigo : DbContext
        {
            /// <summary>
            /// A null initializer keeps EF from initializing this database, which stays exactly as
            /// the SQL below built it.
            /// </summary>
            static BancoAntigo() => Database.SetInitializer<BancoAntigo>(null);

            /// <summary>
            /// Passing true hands the connection to the context, which disposes it along with
            /// itself.
            /// </summary>
            public BancoAntigo(string arquivo) : base(new SQLiteConnection("Data Source=" + arquivo), true) { }
        }

        [Fact]
        public void RunMigrations_BancoAntigo_AcrescentaColunasETabelasEMantemDados()
        {
            var arquivo = Path.Combine(BancoDeDadosTeste.Pasta, "antigo.db");
            using (var conexao = Abrir(arquivo))
            {
                // The old tables lack the columns and tables that the migrations add, and the rows
                // supply values to trace through them.
                Executar(conexao, @"CREATE TABLE ConfiguracaoBalanca (Id UNIQUEIDENTIFIER PRIMARY KEY);
                    CREATE TABLE ConfiguracaoImpressora (Id UNIQUEIDENTIFIER PRIMARY KEY);
                    CREATE TABLE ConfiguracaoTerminal (Id UNIQUEIDENTIFIER PRIMARY KEY);
                    CREATE TABLE Empresa (Id UNIQUEIDENTIFIER PRIMARY KEY, Nome NVARCHAR (200));
                    CREATE TABLE Precos (Id UNIQUEIDENTIFIER PRIMARY KEY, Titulo NVARCHAR (200), PrecoEspecial DECIMAL,
                        ValorAVontadeDiaEspecial DECIMAL, CodigoDiaEspecial INT, CodigoAVontadeDiaEspecial INT);
                    CREATE TABLE PrecosHorarios (Id UNIQUEIDENTIFIER PRIMARY KEY, PrecoEspecial DECIMAL,
                        ValorAVontadeDiaEspecial DECIMAL, CodigoDiaEspecial INT, CodigoAVontadeDiaEspecial INT);
                    CREATE TABLE ModeloComanda (Id UNIQUEIDENTIFIER PRIMARY KEY, Titulo NVARCHAR (200), Template NVARCHAR);
                    INSERT INTO ConfiguracaoTerminal VALUES ('t');
                    INSERT INTO Empresa VALUES ('e', 'Restaurante Antigo');
                    INSERT INTO Precos VALUES ('p', 'Almoço', 59.9, 79.9, 7, 8);
                    INSERT INTO PrecosHorarios VALUES ('h', 49.9, 69.9, 5, 6);
                    INSERT INTO ModeloComanda VALUES ('m1', 'Modelo 01', 'comanda'), ('m2', 'Meu modelo', 'comanda');");
            }

            RodarMigracoes(arquivo);
            RodarMigracoes(arquivo);

            using (var conexao = Abrir(arquivo))
            {
                Assert.Equal("Restaurante Antigo", Valor(conexao, "SELECT Nome FROM Empresa WHERE LogoComanda IS NULL"));
                // The old PrecoEspecial 59.9, ValorAVontadeDiaEspecial 79.9 and codes 7 and 8
                // reappear in the columns ending in 2; TituloAVontade gets its default and Tara
                // gets 0.
                Assert.Equal("Almoço|%T à vontade|59.9|79.9|7|8|0", Valor(conexao,
                    "SELECT Titulo || '|' || TituloAVontade || '|' || PrecoEspecial2 || '|' || ValorAVontadeDiaEspecial2 || '|' || CodigoDiaEspecial2 || '|' || CodigoAVontadeDiaEspecial2 || '|' || Tara FROM Precos"));
                Assert.Equal("49.9|69.9|5|6", Valor(conexao,
                    "SELECT PrecoEspecial2 || '|' || ValorAVontadeDiaEspecial2 || '|' || CodigoDiaEspecial2 || '|' || CodigoAVontadeDiaEspecial2 FROM PrecosHorarios"));
                // The new terminal columns come back as 1, 0 and 0 on the existing row.
                Assert.Equal("1|0|0", Valor(conexao, "SELECT InformacaoTotalPesagem || '|' || ModoJanela || '|' || UsarAudioFinalCustomizado FROM ConfiguracaoTerminal"));
                // Both new tables exist and are empty.
                Assert.Equal("0|0", Valor(conexao, "SELECT (SELECT COUNT(*) FROM ConfiguracaoMenew) || '|' || (SELECT COUNT(*) FROM ComplementoComanda)"));
                // Only the row titled Modelo 01 gets the logo line prepended, and only once
                // despite two runs; Meu modelo stays as it was.
                Assert.Equal("<logo align=\"center\" />\r\ncomanda", Valor(conexao, "SELECT Template FROM ModeloComanda WHERE Titulo = 'Modelo 01'"));
                Assert.Equal("comanda", Valor(conexao, "SELECT Template FROM ModeloComanda WHERE Titulo = 'Meu modelo'"));
            }
        }

        private static void RodarMigracoes(string arquivo)
        {
            // Clears the private static _applied field through reflection before each run;
            // renaming or removing that field makes GetField return null and this line throw.
            typeof(DatabaseMigrations).GetField("_applied", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            using (var banco = new BancoAntigo(arquivo))
            {
                banco.Database.RunMigrations();
            }
        }

        private static SQLiteConnection Abrir(string arquivo)
        {
            var conexao = new SQLiteConnection("Data Source=" + arquivo);
            conexao.Open();
            return conexao;
        }

        private static void Executar(SQLiteConnection conexao, string sql)
        {
            using (var comando = new SQLiteCommand(sql, conexao)) comando.ExecuteNonQuery();
        }

        private static string Valor(SQLiteConnection conexao, string sql)
        {
            // A NULL or no-row result becomes an empty string, and the invariant culture keeps any
            // numeric scalar independent of the machine's culture.
            using (var comando = new SQLiteCommand(sql, conexao)) return Convert.ToString(comando.ExecuteScalar(), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
