// Stand-in for Unity's physics queries: Physics.Raycast against axis-aligned BoxColliders, and
// LayerMask.NameToLayer.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
	}

	/// <summary>
	/// An axis-aligned box at transform.position + center.
	/// </summary>
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }

		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>
		/// Slab test: where the ray enters the box, and the face it enters by. A ray that starts
		/// inside the box does not hit it.
		/// </summary>
		internal bool Raycast(Vector3 i_Origin, Vector3 i_Direction, out float o_Distance, out Vector3 o_Normal)
		{
			Vector3 min = transform.position + center - size * 0.5f, max = transform.position + center + size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			int axis = -1;
			o_Normal = Vector3.zero;
			o_Distance = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(i_Direction[i]) < 1e-8f)
				{
					if (i_Origin[i] < min[i] || i_Origin[i] > max[i])
						return false;
					continue;
				}
				float enter = (min[i] - i_Origin[i]) / i_Direction[i], exit = (max[i] - i_Origin[i]) / i_Direction[i];
				if (enter > exit)
					(enter, exit) = (exit, enter);
				if (enter > near)
				{
					near = enter;
					axis = i;
				}
				far = Math.Min(far, exit);
			}
			if (axis < 0 || near > far || near < 0)
				return false;
			o_Distance = near;
			o_Normal[axis] = -Math.Sign(i_Direction[axis]);
			return true;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }

		public Vector3 normal { get; set; }

		public float distance { get; internal set; }

		public Collider collider { get; internal set; }
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest hit on a live BoxCollider whose layer is in the mask.
		/// </summary>
		public static bool Raycast(Vector3 i_Origin, Vector3 i_Direction, out RaycastHit o_Hit, float i_MaxDistance, int i_LayerMask)
		{
			o_Hit = default;
			Vector3 direction = i_Direction.normalized;
			foreach (BoxCollider box in Engine.LiveComponents<BoxCollider>())
			{
				if ((i_LayerMask & (1 << box.gameObject.layer)) != 0 && box.Raycast(i_Origin, direction, out float distance, out Vector3 normal)
					&& distance <= i_MaxDistance && (o_Hit.collider == null || distance < o_Hit.distance))
					o_Hit = new RaycastHit { point = i_Origin + direction * distance, normal = normal, distance = distance, collider = box };
			}
			return o_Hit.collider != null;
		}
	}

	public static class LayerMask
	{
		static readonly string[] k_BuiltInLayers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		internal static readonly Dictionary<string, int> s_UserLayers = new Dictionary<string, int>();

		/// <summary>
		/// Unity's built-in layers at their numbers; any other name takes the next free user layer
		/// from 8 the first time it is asked.
		/// </summary>
		public static int NameToLayer(string i_Name)
		{
			int layer = Array.IndexOf(k_BuiltInLayers, i_Name);
			if (layer < 0 && !s_UserLayers.TryGetValue(i_Name, out layer))
				s_UserLayers[i_Name] = layer = 8 + s_UserLayers.Count;
			return layer;
		}
	}
}
