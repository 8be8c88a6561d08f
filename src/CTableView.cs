using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A vertical list of cells under this object, each a copy of a cell prefab, laid out top down.
/// </summary>
public class CTableView : MonoBehaviour
{
	public CellDataStruct[] _CellStructures;
	public GameObject _TableViewCam;
	private List<GameObject> mCells = new List<GameObject>();
	/// <summary>Local y of the bottom edge of the last cell (0 when empty).</summary>
	private float mBottom = 0;

	public void Clear()
	{
		foreach (GameObject cell in mCells)
		{
			if (cell != null)
				Destroy(cell);
		}
		mCells.Clear();
		mBottom = 0;
	}

	/// <summary>
	/// Adds a copy of the cell prefab of that type below the last cell: its top spacing, then its
	/// height (_CellSize.y), then its bottom spacing; _Offset moves it from that spot. The cell is
	/// filled from json.
	/// </summary>
	public void addCellOfType(int type, string json)
	{
		CellDataStruct data = _CellStructures[type];
		float centre = mBottom - data._CellSpacingTop - data._CellSize.y / 2;
		mBottom = centre - data._CellSize.y / 2 - data._CellSpacingBottom;

		GameObject cell = (GameObject)Instantiate(data._CellPrefab);
		cell.transform.parent = transform;
		cell.transform.localPosition = new Vector3(0, centre, 0) + data._Offset;
		cell.transform.localRotation = data._CellPrefab.transform.localRotation;
		cell.transform.localScale = data._CellPrefab.transform.localScale;
		mCells.Add(cell);
		cell.GetComponent<CCell>().initializeWithJSONString(json, _TableViewCam);
	}
}
