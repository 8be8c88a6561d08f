using UnityEngine;

/// <summary>
/// A row of a CTableView: text and image fields filled from the row's JSON.
/// </summary>
public abstract class CCell : MonoBehaviour
{
	public TextMesh _Textfield1;
	public TextMesh _Textfield2;
	public TextMesh _Textfield3;
	public TextMesh _Textfield4;
	public Color _TextField1Color = Color.white;
	public Color _TextField2Color = Color.white;
	public Color _TextField3Color = Color.white;
	public Color _TextField4Color = Color.white;
	public GameObject _ImageField1;
	public GameObject _ImageField2;
	public Texture _ImageFieldTexture2;
	public string _CellUserId = string.Empty;
	public string _CellUserImgUrl = string.Empty;
	public GameObject _TableViewCam;

	/// <summary>
	/// Fills the cell from one row of JSON; cam is the camera object that shows the table.
	/// </summary>
	public abstract void initializeWithJSONString(string pJSONString, GameObject cam);

	public abstract void refreshData();
}
