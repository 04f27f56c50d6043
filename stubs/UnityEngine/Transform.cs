// Stand-in for UnityEngine.Transform. Children follow their parent's position; rotation and scale
// are kept per object.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, position only adds the parent's position, ignoring its rotation and scale, and
	/// Find checks direct children's names without Unity's slash-separated paths.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return null == parentTransform ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = null == parentTransform ? value : value - parentTransform.position; }
		}

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = null == parentTransform ? Vector3.one : parentTransform.lossyScale;
				return new Vector3(s.x * localScale.x, s.y * localScale.y, s.z * localScale.z);
			}
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 world = position;
				if (null != parentTransform) parentTransform.children.Remove(this);
				parentTransform = value;
				if (null != value) value.children.Add(this);
				position = world;
			}
		}

		public Transform Find(string name)
		{
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public void Rotate(Vector3 eulerAngles) { rotation = Quaternion.Euler(rotation.eulerAngles + eulerAngles); }

		// By index, as Unity does, so a child detached inside the loop throws nothing.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}
	}
}
