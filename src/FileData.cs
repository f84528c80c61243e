/// <summary>
/// A table read from a text file: one row a line, cells separated by commas.
/// </summary>
public class FileData {

	public string[,] filedata;

	public FileData(string text) {
		string[] lines = text.Trim().Split('\n');
		filedata = new string[lines.Length, lines[0].Split(',').Length];
		for (int i = 0; i < lines.Length; i++) {
			string[] cells = lines[i].Trim().Split(',');
			for (int j = 0; j < cells.Length; j++) {
				filedata[i, j] = cells[j];
			}
		}
	}
}
