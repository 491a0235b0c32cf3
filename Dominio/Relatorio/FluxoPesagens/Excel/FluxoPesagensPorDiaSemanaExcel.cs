/*
 * Writes weekday flow rows into an .xlsx workbook and returns its bytes. ToExcel creates one
 * sheet, writes the header at row 0 through WriteHeader, then one row per model through WriteLine
 * in list order, autosizes the columns and serializes to memory. The eight headers and the eight
 * cells per row are matched only by position, so any column added or moved must change both
 * methods the same way.
 */
using System.Collections.Generic;
using System.IO;
using Dominio.Relatorio.FluxoPesagens.Models;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Cyriren.Legacy.DayOfWeekExtensions;
using Cyriren.Legacy.NPOI.Extensions;

namespace Dominio.Relatorio.FluxoPesagens.Excel
{
    public static class FluxoPesagensPorDiaSemanaExcel
    {
        public static byte[] ToExcel(this List<FluxoPesagensPorDiaSemanaModel> models)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                var workbook = new XSSFWorkbook();

                ISheet sheet = workbook.CreateSheet("Pesagens por Dia da Semana");

                // Starting at -1 with pre-increment puts the header at row 0 and the first model
                // at row 1.
                var rowIndex = -1;
                WriteHeader(sheet, ++rowIndex);
                // A null list gives a sheet holding only the header.
                foreach (var model in models ?? new List<FluxoPesagensPorDiaSemanaModel>())
                {
                    WriteLine(sheet, model, ++rowIndex);
                }

                // Autosizes columns 0 to 29, more than the eight used.
                for (int i = 0; i < 30; i++)
                {
                    sheet.AutoSizeColumn(i, true);
                }

                workbook.Write(ms);
                workbook.Close();

                // Returns a copy of the bytes written to the stream.
                return ms.ToArray();
            }
        }

        private static void WriteHeader(ISheet sheet, int rowIndex)
        {
            var headerRow = sheet.CreateRow(rowIndex);
            var cellIndex = -1;
            headerRow.CreateCell(++cellIndex).BoldText("Dia da Semana").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Quantidade de dias avaliados").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Quantidade comandas emitidas").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Peso total aferido (KG)").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Faturamento total (R$)").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Quantidade média de comandas emitidas").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Peso Médio aferido (KG)").TextCenter();
            headerRow.CreateCell(++cellIndex).BoldText("Faturamento médio (R$)").TextCenter();
        }

        private static void WriteLine(ISheet sheet, FluxoPesagensPorDiaSemanaModel model, int rowIndex)
        {
            var row = sheet.CreateRow(rowIndex);
            var cellIndex = -1;
            // The weekday is written as text through the DayName extension.
            row.CreateCell(++cellIndex).SetCellValue(model.DiaSemana.DayName());
            row.CreateCell(++cellIndex).SetCellValue(model.QuantidadeDiasAvaliados);
            row.CreateCell(++cellIndex).SetCellValue(model.QuantidadeComandasEmitidas);
            row.CreateCell(++cellIndex).SetCellValue((double) model.PesoTotalAferido);
            row.CreateCell(++cellIndex).SetCellValue((double) model.FaturamentoTotal);
            // Whole-number average per evaluated day, from integer division.
            row.CreateCell(++cellIndex).SetCellValue(model.QuantidadeMediaComandasEmitidas);
            // These two average columns take the per-comanda values, each total divided by
            // QuantidadeComandasEmitidas, not the per-day ones.
            row.CreateCell(++cellIndex).SetCellValue((double) model.PesoMedioAferidoPorComanda);
            row.CreateCell(++cellIndex).SetCellValue((double) model.FaturamentoMedioPorComanda);
        }
    }
}
