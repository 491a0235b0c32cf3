/*
 * Builds an .xlsx workbook in memory from a list of weighing entries and returns the file bytes.
 * ToExcel creates a single sheet. WriteHeader fills row 0 with bold, centered titles, and
 * WriteLine fills one row per entry below it, so both methods must keep the same seven-column
 * order. A null list yields a sheet with only the header.
 */
using Dominio.Operacional.Pesagem.Entidades;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using System.IO;
using Cyriren.Legacy.NPOI.Extensions;

namespace Dominio.Relatorio.ListagemPesagens.Excel
{
    public static class ListagemPesagensExcel
    {
        public static byte[] ToExcel(this List<PesagemEntity> models)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XSSFWorkbook book = new XSSFWorkbook();

                ISheet sheet = book.CreateSheet("Listagem das Pesagens");

                // Starting at -1 with pre-increment puts the header at row 0 and the entries at
                // rows 1, 2 and so on.
                int index = -1;
                WriteHeader(sheet, ++index);
                foreach (PesagemEntity model in models ?? new List<PesagemEntity>())
                    WriteLine(sheet, model, ++index);
                // Widens the first 30 columns to fit their content; columns past the seventh hold
                // nothing.
                for (int columnNumber = 0; columnNumber < 30; columnNumber++)
                    sheet.AutoSizeColumn(columnNumber, true);

                book.Write(memoryStream);
                book.Close();
                return memoryStream.ToArray();
            }
        }

        private static void WriteHeader(ISheet sheet, int rowIndex)
        {
            IRow headerRow = sheet.CreateRow(rowIndex);

            int headerIndex = -1;
            headerRow.CreateCell(++headerIndex).BoldText("N.").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Data").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Descrição").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Valor unitário").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Peso aferido").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Quantidade").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Total").TextCenter();
        }

        private static void WriteLine(ISheet sheet, PesagemEntity model, int rowIndex)
        {
            IRow row = sheet.CreateRow(rowIndex);

            int index = -1;
            row.CreateCell(++index).SetCellValue(model.Numero);
            // The date is stored as text in the current culture's general pattern, not as a
            // numeric Excel date.
            row.CreateCell(++index).SetCellValue(model.Data.ToString("G"));
            row.CreateCell(++index).SetCellValue(model.Descricao);
            row.CreateCell(++index).SetCellValue((double) model.ValorUnitario);
            row.CreateCell(++index).SetCellValue((double) model.PesoAferido);
            row.CreateCell(++index).SetCellValue((double) model.Quantidade);
            // Total is rounded to two places before the conversion to double, using
            // decimal.Round's default banker's rounding, so 12.345 becomes 12.34.
            row.CreateCell(++index).SetCellValue((double) decimal.Round(model.Total, 2));
        }
    }
}
