/*
 * In each LateUpdate, moves the object to the parent's position plus the offset rotated by the
 * parent.
 */
using UnityEngine;

public class FollowParent : MonoBehaviour
{
  public Transform _parent;
  public Vector3   _offset;

  void LateUpdate()
  {
    if (null != _parent)
    {
      transform.position = _parent.position + _parent.rotation * _offset;
    }
  }
}
