using UnityEngine;

/// <summary>
/// Rewrites both local positions every frame, so any other change to them lasts at most one frame.
/// </summary>
public class GetRankOnStats : MonoBehaviour
{
public string _faceBookLeaderBoardKey=string.Empty;
 public Vector3 _position;
 public Vector3 _otherPosition;
 public GameObject _goTimeRank;

 //---- caching variable ---------

Transform mTransform;

 //---- caching variable ---------
public GetRankOnStats ()
 {
 	
 }
// Use this for initialization
void Start ()
 {
  mTransform = transform;
 }
 
// Update is called once per frame
void Update ()
 {
  mTransform.localPosition = _position;
  _goTimeRank.transform.localPosition = _otherPosition;
 }
}
