// The relation panel's rows: each country still alive with its relation to the country shown.
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// The first call builds one row per country with people; later calls refill them in world order,
/// with rel indexed like world.
/// </summary>
public class AddCountryRelations : MonoBehaviour {

	private List<Text> rows;

	public void SetRelations(Country[] world, float[] rel) {
		if (rows == null) {
			rows = new List<Text>();
			foreach (Country c in world) {
				if (c.people > 0) {
					GameObject row = new GameObject("Relation");
					row.transform.SetParent(transform, false);
					rows.Add(row.AddComponent<Text>());
				}
			}
		}
		int r = 0;
		for (int w = 0; w < world.Length && r < rows.Count; w++) {
			if (world[w].people > 0) {
				rows[r].text = world[w].name + ": " + rel[w].ToString("F2");
				r++;
			}
		}
		// Rows left over after deaths go blank: 5 rows, 3 alive, rows 3 and 4 empty.
		for (; r < rows.Count; r++) {
			rows[r].text = string.Empty;
		}
	}

	/// <summary>
	/// Destroys the rows; the next SetRelations builds them anew.
	/// </summary>
	public void ReInit() {
		if (rows != null) {
			foreach (Text row in rows) {
				Destroy(row.gameObject);
			}
		}
		rows = null;
	}
}
