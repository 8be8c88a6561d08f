/*
 * Swaps in cheaper materials and replacement objects once at startup, and only when the screen's
 * aspect ratio is within 0.1 of UseForRatio. Two serializable entry types list the work. Material
 * entries change an object's renderer material, offset and tiling. Prefab entries instantiate a
 * replacement, copy the original's parent, name and layer, place it, and destroy the original.
 * Start does all of it in one pass; Update does nothing.
 */
using UnityEngine;

[System.Serializable]
public class PerformanceDataMaterial
{
    public GameObject _OriginalObj;
    public Material _AlternateMaterial;
    public Vector2 _TileOffset = new Vector2(0.0f, 0.0f);
    public Vector2 _TilingValue = new Vector2(1.0f, 1.0f);
}

[System.Serializable]
public class PerformanceDataPrefab
{
    public GameObject _OriginalObj;
    public GameObject _NewObjectPrefab;
    public bool _ModifiedTransformValues = false;
    public Vector3 _Scale = new Vector3(1, 1, 1);
    public Vector3 _Position = new Vector3(0, 0, 0);
    public Vector3 _Rotation = new Vector3(0, 0, 0);
}

public class PerformanceHelper : MonoBehaviour
{
    public PerformanceDataMaterial[] _MaterialOptimizeArray;
    public PerformanceDataPrefab[] _ObjectOptimizeArray;
	public Vector2 UseForRatio=new Vector2(9,16);
	

    void Start()
    {
        // The cast keeps the division from being integer. Example: 1080x1920 in portrait gives
        // 0.5625, matching the default 9:16 exactly; 1920x1080 gives 1.78 and is skipped.
        float _screenRatio = (float)Screen.width / Screen.height;
        float _ratioChecker = UseForRatio.x / UseForRatio.y;

        float _optimzedChecker = Mathf.Abs(_ratioChecker - _screenRatio);


        if (_optimzedChecker<=0.1f)
        {
            for (int i = 0; i < _MaterialOptimizeArray.Length; i++)
            {
                GameObject _OriginalObj = _MaterialOptimizeArray[i]._OriginalObj;
                _OriginalObj.renderer.material = _MaterialOptimizeArray[i]._AlternateMaterial;
                _OriginalObj.renderer.material.mainTextureOffset = _MaterialOptimizeArray[i]._TileOffset;
                _OriginalObj.renderer.material.mainTextureScale = _MaterialOptimizeArray[i]._TilingValue;
            }
            for (int i = 0; i < _ObjectOptimizeArray.Length; i++)
            {
                GameObject _OriginalObj = _ObjectOptimizeArray[i]._OriginalObj;
                string _OriginalObjName = _OriginalObj.name;
                int _OriginalObjLayer = _OriginalObj.layer;
                Transform _OriginalObjParent = null;
                if (_OriginalObj.transform.parent)
                {
                    _OriginalObjParent = _OriginalObj.transform.parent;
                }
                GameObject _NewObject = Instantiate(_ObjectOptimizeArray[i]._NewObjectPrefab) as GameObject;
                // With modified values the entry's own local position, scale and rotation are
                // used; otherwise the original's local values are copied. In both cases the new
                // object is reparented first, so the local values apply under the same parent, and
                // an unparented original leaves the new object at scene root.
                if (_ObjectOptimizeArray[i]._ModifiedTransformValues)
                {
                    if (_OriginalObjParent != null)
                    {
                        _NewObject.transform.parent = _OriginalObjParent;
                    }
                    _NewObject.transform.localPosition = _ObjectOptimizeArray[i]._Position;
                    _NewObject.transform.localScale = _ObjectOptimizeArray[i]._Scale;
                    _NewObject.transform.localEulerAngles = _ObjectOptimizeArray[i]._Rotation;
                }
                else
                {
                    if (_OriginalObjParent != null)
                    {
                        _NewObject.transform.parent = _OriginalObjParent;
                    }
                    _NewObject.transform.localPosition = _OriginalObj.transform.localPosition;
                    _NewObject.transform.localScale = _OriginalObj.transform.localScale;
                    _NewObject.transform.localEulerAngles = _OriginalObj.transform.localEulerAngles;
                }
                _NewObject.name = _OriginalObjName;
                _NewObject.layer = _OriginalObjLayer;
                // Destroy is deferred to the end of the frame, and the name and layer were read
                // before it.
                Destroy(_OriginalObj);
            }
        }
    }

    void Update()
    {

    }
}
