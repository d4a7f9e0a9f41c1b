// Stands in for Unity's Transform: the parent/child hierarchy with local and world position, rotation and scale.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component
	{
		internal readonly List<Transform> _children = new List<Transform>();
		Transform _parent;
		Vector3 _localPosition;
		Quaternion _localRotation = Quaternion.identity;
		Vector3 _localScale = Vector3.one;

		public Vector3 localPosition
		{
			get { return _localPosition; }
			set { _localPosition = value; }
		}

		public Quaternion localRotation
		{
			get { return _localRotation; }
			set { _localRotation = value.Normalized(); }
		}

		public Vector3 localScale
		{
			get { return _localScale; }
			set { _localScale = value; }
		}

		/// <summary>
		/// Internal here, though Unity's Transform exposes lossyScale publicly; the value is the
		/// componentwise product of the local scales up the parent chain.
		/// </summary>
		internal Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
			set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent == value)
				{
					return;
				}
				Vector3 pos = position;
				Quaternion rot = rotation;
				Vector3 scale = lossyScale;
				if (_parent != null)
				{
					_parent._children.Remove(this);
				}
				_parent = value;
				if (_parent != null)
				{
					_parent._children.Add(this);
				}
				position = pos;
				rotation = rot;
				_localScale = _parent == null ? scale : Vector3.Divide(scale, _parent.lossyScale);
			}
		}

		internal void SetParentLocal(Transform parent)
		{
			_parent = parent;
			parent._children.Add(this);
		}

		internal void Detach()
		{
			if (_parent != null)
			{
				_parent._children.Remove(this);
				_parent = null;
			}
		}

		internal void CopyLocal(Transform from)
		{
			_localPosition = from._localPosition;
			_localRotation = from._localRotation;
			_localScale = from._localScale;
		}

		public int childCount
		{
			get { return _children.Count; }
		}

		public int GetChildCount()
		{
			return _children.Count;
		}

		public Transform GetChild(int index)
		{
			return _children[index];
		}

		// A name, or a path of names separated by '/'.
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t._children)
				{
					if (c.name == part && !c._destroyed)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			return position + rotation * Vector3.Scale(lossyScale, p);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			return Vector3.Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);
		}

		public Vector3 TransformDirection(Vector3 direction)
		{
			return rotation * direction;
		}

		public Matrix4x4 localToWorldMatrix
		{
			get { return Matrix4x4.TRS(position, rotation, lossyScale); }
		}

		public Matrix4x4 worldToLocalMatrix
		{
			get
			{
				Quaternion inv = Quaternion.Inverse(rotation);
				Vector3 s = Vector3.Divide(Vector3.one, lossyScale);
				Matrix4x4 scaleRot = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, s) * Matrix4x4.TRS(Vector3.zero, inv, Vector3.one);
				return scaleRot * Matrix4x4.TRS(-position, Quaternion.identity, Vector3.one);
			}
		}

		public void Translate(Vector3 translation)
		{
			Translate(translation, Space.Self);
		}

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.World ? translation : TransformDirection(translation);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			if (relativeTo == Space.Self)
			{
				localRotation = _localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle)
		{
			localRotation = _localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}

		public void RotateAroundLocal(Vector3 axis, float angle)
		{
			localRotation = _localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(d);
			}
		}
	}

	public enum Space
	{
		World = 0,
		Self = 1
	}
}
