/*
 * Reads a SWIFT CSV file into a DataTable: the header row gives the string columns, in order, and
 * every later line one row. Quoted fields may hold commas and doubled quotes; short rows are padded
 * with empty text.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace Prinotra.Ixmedor.Utilities.Csv
{
    public static class Parser
    {
        public static DataTable Parse(StreamReader reader)
        {
            DataTable dataTable = new DataTable();
            using (TextFieldParser parser = new TextFieldParser(reader))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                parser.TrimWhiteSpace = false;

                string[] headers = parser.ReadFields();
                if (headers == null) return dataTable;
                foreach (string header in headers)
                {
                    dataTable.Columns.Add(header, typeof(String));
                }

                while (!parser.EndOfData)
                {
                    string[] fields = parser.ReadFields();
                    DataRow row = dataTable.NewRow();
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        row[i] = i < fields.Length ? fields[i] : String.Empty;
                    }
                    dataTable.Rows.Add(row);
                }
            }
            return dataTable;
        }
    }
}
