/*
 * Gives tests a fresh SQLite folder per run and hands out contexts that point at it.
 */
using System;
using System.IO;
using Dominio.EntityFramework.Context;

namespace Cyriren.Tests.Persistencia
{
    // The test config names "Data Source=|DataDirectory|cyriren-testes.db": each run gets a new folder.
    internal static class BancoDeDadosTeste
    {
        public static readonly string Pasta = Path.Combine(Path.GetTempPath(), "cyriren-testes-" + Guid.NewGuid().ToString("N"));

        static BancoDeDadosTeste()
        {
            Directory.CreateDirectory(Pasta);
            // Set in the static constructor, before any NovoContexto call can open a context.
            AppDomain.CurrentDomain.SetData("DataDirectory", Pasta);
        }

        public static AppDbContext NovoContexto()
        {
            // Returns a new context on every call; the caller disposes it.
            return new AppDbContext();
        }
    }
}
