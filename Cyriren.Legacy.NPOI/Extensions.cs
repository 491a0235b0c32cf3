/*
 * Helpers for NPOI sheets. MapHeader turns the header row into column indexes, which StringValue
 * and BooleanValue then read by. BoldText and TextCenter format a cell by giving it a new copied
 * style and return the cell, so they chain: cell.BoldText("Nome").TextCenter() gives bold centred
 * text.
 */
using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace Cyriren.Legacy.NPOI.Extensions
{
    public static class Extensions
    {
        /// <summary>Texto de cada célula da primeira linha da planilha → índice da sua coluna.</summary>
        public static IReadOnlyDictionary<string, int> MapHeader(this ISheet sheet)
        {
            var header = new Dictionary<string, int>();
            var row = sheet.GetRow(sheet.FirstRowNum);
            if (row == null) return header;
            foreach (var cell in row.Cells)
            {
                var texto = cell.ToString().Trim();
                // Blank headers are skipped, and a repeated header keeps the column of the last
                // cell read, since later cells overwrite earlier ones.
                if (texto.Length > 0) header[texto] = cell.ColumnIndex;
            }
            return header;
        }

        /// <summary>
        /// Null when the row has no cell at that index.
        /// </summary>
        public static string StringValue(this IRow row, int index) => row.GetCell(index)?.ToString();

        /// <summary>Lê "Sim"/"Não" (como a exportação grava), "true"/"false" ou uma célula booleana.</summary>
        public static bool BooleanValue(this IRow row, int index)
        {
            var cell = row.GetCell(index);
            if (cell == null) return false;
            if (cell.CellType == CellType.Boolean) return cell.BooleanCellValue;
            var texto = cell.ToString().Trim();
            // Any other text, including "Não" or an empty cell, reads as false.
            return texto.Equals("Sim", StringComparison.OrdinalIgnoreCase) || texto.Equals("true", StringComparison.OrdinalIgnoreCase);
        }

        public static ICell BoldText(this ICell cell, string text)
        {
            // Each call adds a new font and a new style to the workbook.
            var font = cell.Sheet.Workbook.CreateFont();
            font.IsBold = true;
            var style = NovoEstilo(cell);
            style.SetFont(font);
            cell.CellStyle = style;
            cell.SetCellValue(text);
            return cell;
        }

        public static ICell TextCenter(this ICell cell)
        {
            var style = NovoEstilo(cell);
            style.Alignment = HorizontalAlignment.Center;
            cell.CellStyle = style;
            return cell;
        }

        // Copia o estilo atual da célula, para não alterar o estilo padrão que as outras células dividem.
        private static ICellStyle NovoEstilo(ICell cell)
        {
            var style = cell.Sheet.Workbook.CreateCellStyle();
            style.CloneStyleFrom(cell.CellStyle);
            return style;
        }
    }
}
