// Stand-in for the fgCSVReader script that TextParser calls: the same entry point, with the
// parsing handed to CsvHelper (quoted cells may hold commas and line breaks).
using System.Collections.Generic;
using CsvHelper;

public class fgCSVReader
{
    public delegate void ReadLineDelegate(int line_index, List<string> line);

    /// <summary>
    /// One call per row, from row 0, the header included. Blank lines are skipped.
    /// </summary>
    public static void LoadFromString(string file_contents, ReadLineDelegate line_reader)
    {
        using (CsvReader reader = CsvReader.FromText(file_contents, new CsvReaderOptions { HasHeader = false }))
        {
            int line_index = 0;
            while (reader.Read())
            {
                var line = new List<string>();
                for (int i = 0; i < reader.FieldCount; i++)
                    line.Add(reader.GetString(i));
                line_reader(line_index++, line);
            }
        }
    }
}
