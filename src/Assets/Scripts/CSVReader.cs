// Splits the balancing data into a grid[column, line]; line 0 is the header.
public class CSVReader {

	public string[,] SplitCsvGrid(string csvText) {
		string[] lines = csvText.Replace("\r", "").Split(new char[] {'\n'}, System.StringSplitOptions.RemoveEmptyEntries);
		int width = 0;
		foreach (string line in lines) {
			width = System.Math.Max(width, line.Split(',').Length);
		}
		string[,] grid = new string[width, lines.Length];
		for (int y = 0; y < lines.Length; y++) {
			string[] row = lines[y].Split(',');
			for (int x = 0; x < row.Length; x++) {
				grid[x, y] = row[x];
			}
		}
		return grid;
	}
}
