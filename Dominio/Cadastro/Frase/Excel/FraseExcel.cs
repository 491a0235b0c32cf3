/*
 * Converts phrases to and from an .xlsx workbook using NPOI. FromFile reads the first sheet, maps
 * header names to column indexes, and turns each later row into a FraseEntity through Parse.
 * ToExcel writes a header row via WriteHeader, then one row per phrase via WriteLine, and returns
 * the saved workbook bytes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dominio.Cadastro.Frase.Entidades;
using NPOI.XSSF.UserModel;
using Cyriren.Legacy.NPOI.Extensions;

namespace Dominio.Cadastro.Frase.Excel
{
    public static class FraseExcel
    {
        public static List<FraseEntity> FromFile(string path)
        {
            using var arquivo = File.OpenRead(path);
            var workBook = new XSSFWorkbook(arquivo);

            var sheets = workBook.GetSheetAt(0);

            var header = sheets.MapHeader();

            var result = new List<FraseEntity>();

            // Row 0 is the header, so data is read from row 1 through LastRowNum. LastRowNum is a
            // zero-based index and is therefore included.
            for (var i = 1; i <= sheets.LastRowNum; i++)
            {
                var row = sheets.GetRow(i);

                var entity = Parse(header, row);

                // Rows that NPOI reports as absent come back null and are skipped rather than
                // imported as empty phrases.
                if (entity != null)
                {
                    result.Add(entity);
                }
            }
            return result;
        }

        public static byte[] ToExcel(this IEnumerable<FraseEntity> models)
        {
            using (var stream = new MemoryStream())
            {
                var workbook = new XSSFWorkbook();
                var sheet = workbook.CreateSheet("Frases");

                // Starting at -1 with pre-increment puts the header at row 0 and the first phrase
                // at row 1, so two phrases fill rows 0 to 2.
                var index = -1;
                WriteHeader(sheet, ++index);

                foreach (var model in models)
                {
                    WriteLine(sheet, model, ++index);
                }

                for (var i = 0; i < 5; i++)
                {
                    sheet.AutoSizeColumn(i, true);
                }

                workbook.Write(stream);
                workbook.Close();
                return stream.ToArray();
            }
        }

        private static FraseEntity Parse(IReadOnlyDictionary<string, int> header, NPOI.SS.UserModel.IRow row)
        {
            if (row == null)
            {
                return null;
            }

            // A header missing "Ativo", "Frase" or "Autor" makes the dictionary indexer throw,
            // which aborts the whole import.
            return new FraseEntity
            {
                Ativo = row.BooleanValue(header["Ativo"]),
                Descricao = row.StringValue(header["Frase"]),
                Autor = row.StringValue(header["Autor"])
            };
        }

        private static void WriteHeader(NPOI.SS.UserModel.ISheet sheet, int rowIndex)
        {
            var row = sheet.CreateRow(rowIndex);
            var index = -1;
            row.CreateCell(++index).BoldText("Ativo").TextCenter();
            row.CreateCell(++index).BoldText("Frase").TextCenter();
            row.CreateCell(++index).BoldText("Autor").TextCenter();
        }

        private static void WriteLine(NPOI.SS.UserModel.ISheet sheet, FraseEntity model, int rowIndex)
        {
            var row = sheet.CreateRow(rowIndex);

            var index = -1;

            // Ativo is written as the text "Sim" or "Não", not as a boolean cell.
            row.CreateCell(++index).SetCellValue(model.Ativo ? "Sim" : "Não");
            row.CreateCell(++index).SetCellValue(model.Descricao);
            row.CreateCell(++index).SetCellValue(model.Autor);
        }
    }
}
