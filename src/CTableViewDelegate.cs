/*
 * Defines the serialized layout types for cells and masks, and a base delegate that feeds a
 * CTableView and can keep its data string in PlayerPrefs under _StorageName. Init locates the
 * table and then replays any stored data when offline mode is on. FillTableViewWithData here only
 * clears the table and saves, so cell creation is left to subclasses.
 */
using System;
using System.Text;

using UnityEngine;

[System.Serializable]
public class Maskdata
{
	public GameObject _MaskPrefab;
	public Vector3 _MaskScale;
	public Vector3 _MaskRelativePosition;
}
[System.Serializable]
public class CellDataStruct
{
	public GameObject _CellPrefab ;
	public float _CellSpacingTop ;
	public float _CellSpacingBottom ;
	public Vector2 _CellSize ;
	public Vector3 _Offset ;
}
public class CTableViewDelegate : MonoBehaviour 
{
	public CTableView				_TableView;
	public string					_StorageName = string.Empty;
	public  bool					_OfflineCapability = false;
	protected string				_TableViewData ;

	void Start()
	{
	}
	public void Init()
	{
		if( _TableView == null )
		{
			_TableView = this.GetComponent<CTableView>();
		}
		if( _TableView == null )
		{
			Debug.Log("TableView Component Missing");
		}

		bool hasStoredData = false;
		if( _StorageName != string.Empty )
		{
			hasStoredData = PlayerPrefs.HasKey(_StorageName);
		}
		
		// Replay always passes 0 as the row-type selector.
		if( _OfflineCapability && hasStoredData )
		{
			_TableViewData = PlayerPrefs.GetString(_StorageName);
			if( _TableViewData != null )
			{
				FillTableViewWithData( _TableViewData ,0);
			}
		}
	}
	public void Clear()
	{
		_TableView.Clear();
	}
	
	public virtual void FillTableViewWithData( string pString ,int val)
	{
		if( pString == null || pString == string.Empty )
			return ;
		
		if( _TableView != null )
		{
			Clear();
			_TableViewData = pString;

			Save();
		}
	}
	public void Save()
	{
		// Nothing is written unless both a storage key and offline mode are set.
		if( _StorageName != string.Empty && _OfflineCapability )
		{
			PlayerPrefs.SetString(_StorageName , _TableViewData);
		}
	}
	void Update()
	{
	}
}
