/*
 * Exports sales-by-price rows as an .xlsx workbook built in memory and returned as bytes. ToExcel
 * writes the header row through WriteHeader, then one row per model through WriteLine. Both
 * methods must list the same five columns in the same order. A null list produces a header-only
 * sheet.
 */
using Dominio.Relatorio.VendaPorPreco.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using System.IO;
using Cyriren.Legacy.NPOI.Extensions;

namespace Dominio.Relatorio.VendaPorPreco.Excel
{
    public static class VendaPorPrecoExcel
    {
        public static byte[] ToExcel(this List<VendaPorPrecoModel> models)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                XSSFWorkbook book = new XSSFWorkbook();

                ISheet sheet = book.CreateSheet("Venda por preço");

                // Pre-increment from -1 gives the header row 0 and the first model row 1.
                int index = -1;
                WriteHeader(sheet, ++index);
                foreach (VendaPorPrecoModel model in models ?? new List<VendaPorPrecoModel>())
                    WriteLine(sheet, model, ++index);
                for (int columnNumber = 0; columnNumber < 30; columnNumber++)
                    sheet.AutoSizeColumn(columnNumber, true);

                // The workbook must be written into the stream before ToArray copies its bytes
                // out.
                book.Write(memoryStream);
                book.Close();
                return memoryStream.ToArray();
            }
        }

        private static void WriteHeader(ISheet sheet, int rowIndex)
        {
            IRow headerRow = sheet.CreateRow(rowIndex);

            int headerIndex = -1;
            headerRow.CreateCell(++headerIndex).BoldText("Descrição").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Número de comandas").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Peso aferido").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Quantidade").TextCenter();
            headerRow.CreateCell(++headerIndex).BoldText("Total").TextCenter();
        }

        private static void WriteLine(ISheet sheet, VendaPorPrecoModel model, int rowIndex)
        {
            IRow row = sheet.CreateRow(rowIndex);

            int index = -1;
            row.CreateCell(++index).SetCellValue(model.Descricao);
            row.CreateCell(++index).SetCellValue(model.NumeroComandas);
            // The decimal fields are cast to double for their cells. Only Total is rounded first,
            // to two places, so 7.125 becomes 7.12.
            row.CreateCell(++index).SetCellValue((double) model.PesoAferido);
            row.CreateCell(++index).SetCellValue((double) model.Quantidade);
            row.CreateCell(++index).SetCellValue((double) decimal.Round(model.Total, 2));
        }
    }
}
