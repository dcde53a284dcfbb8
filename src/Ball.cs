using UnityEngine;

public class Ball : MonoBehaviour
{
	private Vector3 m_InitPos;

	/// <summary>
	/// True while the ball stands where it started.
	/// </summary>
	public bool IsInitPos { get { return transform.position == m_InitPos; } }

	private void Awake()
	{
		m_InitPos = transform.position;
	}
}
