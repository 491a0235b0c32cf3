// Stand-in for the SQLite.CodeFirst library (not served here): SqliteCreateDatabaseIfNotExists<TContext>
// creates, on a database file that does not exist yet, every table, key and foreign key of the EF model,
// then calls Seed and saves. Only the members that Dominio.EntityFramework calls.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Metadata.Edm;
using System.IO;
using System.Linq;

namespace SQLite.CodeFirst
{
    public class SqliteCreateDatabaseIfNotExists<TContext> : IDatabaseInitializer<TContext> where TContext : DbContext
    {
        private readonly DbModelBuilder _modelBuilder;

        public SqliteCreateDatabaseIfNotExists(DbModelBuilder modelBuilder)
        {
            _modelBuilder = modelBuilder;
        }

        public void InitializeDatabase(TContext context)
        {
            var caminho = CaminhoArquivo(context.Database.Connection.ConnectionString);

            if (caminho == null || File.Exists(caminho))
            {
                return;
            }

            var diretorio = Path.GetDirectoryName(caminho);
            if (!string.IsNullOrEmpty(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            var model = _modelBuilder.Build(context.Database.Connection);

            using (var transacao = context.Database.BeginTransaction())
            {
                foreach (var comando in ComandosCriacao(model.StoreModel))
                {
                    context.Database.ExecuteSqlCommand(comando);
                }

                transacao.Commit();
            }

            using (var transacao = context.Database.BeginTransaction())
            {
                Seed(context);
                context.SaveChanges();
                transacao.Commit();
            }
        }

        protected virtual void Seed(TContext context)
        {
        }

        private static string CaminhoArquivo(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };

            if (!builder.TryGetValue("data source", out var valor))
            {
                return null;
            }

            var caminho = Convert.ToString(valor);

            // An in-memory database gets no tables in this stub, since null skips creation, while
            // SQLite.CodeFirst creates its tables there too.
            if (caminho.Trim().Equals(":memory:", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            const string dataDirectory = "|DataDirectory|";
            if (caminho.StartsWith(dataDirectory, StringComparison.OrdinalIgnoreCase))
            {
                var pasta = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                caminho = Path.Combine(pasta, caminho.Substring(dataDirectory.Length).TrimStart('\\', '/'));
            }

            return caminho;
        }

        /// <summary>
        /// Only tables, not-null columns, primary keys and foreign keys are created here;
        /// SQLite.CodeFirst also builds indexes, unique constraints, autoincrement and default
        /// values from the model.
        /// </summary>
        private static IEnumerable<string> ComandosCriacao(EdmModel storeModel)
        {
            var tabelas = storeModel.Container.EntitySets.ToDictionary(s => s.ElementType, s => s.Table ?? s.Name);

            foreach (var entitySet in storeModel.Container.EntitySets)
            {
                var linhas = entitySet.ElementType.Properties.Select(Coluna).ToList();

                linhas.Add($"PRIMARY KEY ({Nomes(entitySet.ElementType.KeyProperties)})");

                foreach (var associacao in storeModel.Container.AssociationSets.Where(a => a.ElementType.Constraint != null))
                {
                    var restricao = associacao.ElementType.Constraint;

                    if (restricao.ToRole.GetEntityType() != entitySet.ElementType)
                    {
                        continue;
                    }

                    var cascata = restricao.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE" : string.Empty;

                    linhas.Add($"FOREIGN KEY ({Nomes(restricao.ToProperties)}) REFERENCES \"{tabelas[restricao.FromRole.GetEntityType()]}\" ({Nomes(restricao.FromProperties)}){cascata}");
                }

                yield return $"CREATE TABLE \"{tabelas[entitySet.ElementType]}\" ({string.Join(", ", linhas)})";
            }
        }

        private static string Coluna(EdmProperty propriedade)
        {
            var tipo = propriedade.TypeName;

            if (propriedade.MaxLength.HasValue && !propriedade.IsMaxLength)
            {
                tipo += $" ({propriedade.MaxLength.Value})";
            }

            return $"\"{propriedade.Name}\" {tipo}{(propriedade.Nullable ? string.Empty : " NOT NULL")}";
        }

        private static string Nomes(IEnumerable<EdmProperty> propriedades)
        {
            return string.Join(", ", propriedades.Select(p => $"\"{p.Name}\""));
        }
    }
}
