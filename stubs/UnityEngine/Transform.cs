// Stand-in for Unity's engine (UnityEngine): Transform, position, rotation and scale in a hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only local position, rotation and scale and a parent link are stored. World values are
	/// worked out on each read by walking up the parents: TransformPoint applies scale, then
	/// rotation, then position at each level. The world setters convert back through the parent
	/// before storing.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition
		{
			get { return localPositionValue; }
			set { localPositionValue = value; }
		}

		public Quaternion localRotation
		{
			get { return localRotationValue; }
			set { localRotationValue = value; }
		}

		public Vector3 localScale
		{
			get { return localScaleValue; }
			set { localScaleValue = value; }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotationValue.eulerAngles; }
			set { localRotationValue = Quaternion.Euler(value); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); }
		}

		// Setting the parent keeps the world position, rotation and scale
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				var worldPosition = position;
				var worldRotation = rotation;
				var worldScale = lossyScale;
				var before = World.ActiveStates(gameObject);
				AttachTo(value);
				position = worldPosition;
				rotation = worldRotation;
				var parentScale = value == null ? Vector3.one : value.lossyScale;
				localScaleValue = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
				World.ApplyActivation(before);
			}
		}

		static float Divide(float a, float b)
		{
			return b == 0 ? a : a / b;
		}

		internal void AttachTo(Transform newParent)
		{
			if (parentTransform != null)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent != null)
			{
				newParent.children.Add(this);
			}
		}

		public Transform root
		{
			get { return parentTransform == null ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			// Walks a copy of the children, so reparenting a child inside a foreach still visits
			// every child, whereas Unity's enumerator reads the live children by index.
			return children.ToArray().GetEnumerator();
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			var inParent = localRotationValue * Vector3.Scale(localScaleValue, point) + localPositionValue;
			return parentTransform == null ? inParent : parentTransform.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			var inParent = parentTransform == null ? point : parentTransform.InverseTransformPoint(point);
			var local = Quaternion.Inverse(localRotationValue) * (inParent - localPositionValue);
			return new Vector3(Divide(local.x, localScaleValue.x), Divide(local.y, localScaleValue.y), Divide(local.z, localScaleValue.z));
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position);
		}

		public void LookAt(Vector3 worldPosition)
		{
			var forward = worldPosition - position;
			if (forward != Vector3.zero)
			{
				rotation = Quaternion.LookRotation(forward);
			}
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			var turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}
}
