/*
 * Draws the aiming guide: each Update while playing, it follows the ball, turns the input drag
 * into an aim direction and curve strength, simulates TrajectoryPoints positions, and lays pooled
 * dot renderers on every DotsOffset-th point from InitDistance. One raycast against the Cushion
 * layer lets dots past the cushion be mirrored back, and a bounce shows DotsAddedOnCushion extra
 * dots.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;
using LorvaTor;

public class TrajectoryDesigner : LifeCycleAttacher, IUpdateEvents, ICoreLoopEvents, IGameLoopEvents
{
	public float OverallMultiplier = 1;
	public float ForwardMultiplier = 1;
	public float AngleToStartCurve = 45;
	public float CurveMultiplier = 10;
	[Header("Trajectory")]
	public int TrajectoryPoints = 50;
	public float TrajectoryErrorCompensation = 1f;
	public int DotsOffset = 1;
	public int DotsAmount = 6;
	public int DotsAddedOnCushion = 4;
	public float SizeMultiplier = 1;
	[Tooltip("Controls how soon/late we should disable the curve force")]
	public float SphereTriggerSize = 0.25f;
	/// <summary>
	/// Filled once on awake from DotsParent's direct children; HideDots reads index DotsAmount, so
	/// the pool needs more than DotsAmount children.
	/// </summary>
	private List<MeshRenderer> m_DotChildren = new List<MeshRenderer>();
	public Transform DotsParent;

	[Header("Debug")]
	public float TrajectorySpheresDebugRadius = 0.05f;
	List<Vector3> CalculatedTrajectoryPos = new List<Vector3>();
	[ReadOnly]
	public float m_CurrCurveMultiplier;
	[ReadOnly]
	public Vector3 m_Direction;

	[Header("Dots")]
	public int InitDistance;
	[ReadOnly]
	public Vector3 LastDotPosition;
	public Material DotsMaterial;


	#region Dummies
	private int m_DummyInt;
	private float m_DummyFloat;
	private Vector3 m_DummyVector3;
	#endregion Dummies

	#region Trajectory Calculations
	private Vector3 initPos;
	private Vector3 Vel;
	#endregion Trajectory Calculations


	#region Cue Collision & Visuals
	private bool m_DotOutsideOfCushion;
	private Vector3 m_BeforeCushionVector;
	private RaycastHit m_RaycastHit;
	#endregion Cue Collision & Visuals


	public virtual void OnCoreLoop_Awake()
	{
		CheckChildren(DotsParent);

		foreach (var dot in m_DotChildren)
		{
			dot.transform.localPosition = Vector3.zero;
		}

		SetDotsColor(Color.white);
	}

	private void CheckChildren(Transform i_Transform)
	{
		for (int i = 0; i < i_Transform.childCount; i++)
		{
			m_DotChildren.Add(i_Transform.GetChild(i).GetComponent<MeshRenderer>());
		}
	}

	public virtual void OnCoreLoop_Start()
	{
	}

	public virtual void OnCoreLoop_End()
	{
	}

	public void OnCoreLoop_Reset()
	{
	}

	public void OnGame_ModeSelection(eGameMode i_GameMode)
	{
	}

	public void OnGame_Start()
	{
	}

	public void OnGame_Reset()
	{
	}

	public void OnGame_Pause()
	{
	}

	public void OnGame_UnPause()
	{
	}

	public void OnGame_Continue()
	{
	}

	public virtual void OnGame_OnGamePreOver()
	{
	}

	public void OnGame_OnGameOver()
	{
	}

	public void HideDots()
	{
		// Records the first dot past the normal count before every dot is hidden.
		LastDotPosition = m_DotChildren[DotsAmount].transform.position;
		foreach (var dot in m_DotChildren)
		{
			dot.enabled = false;
		}
	}


	public virtual void OnUpdate_Update()
	{
		if (GameManager.GameState != eGameState.Playing)
		{
			return;
		}

		transform.position = GameManager.Refs.Ball.transform.position;
		DotsParent.gameObject.SetActive(true);
		m_Direction = InputManager.GetDraggedVector();

		// At the start position pulling back aims forward: x is mirrored and z made positive,
		// while a drag with positive z gives no shot. Then z becomes the drag length, so (3,0,-4)
		// turns into (-3,0,4), is 36.87 degrees off forward, gets no curve, and ends as
		// (-3,0,5×ForwardMultiplier).
		if (GameManager.Refs.Ball.IsInitPos)
		{
			if (m_Direction.z > 0)
			{
				m_Direction = Vector3.zero;
			}
			else
			{
				m_Direction.Set(-m_Direction.x, 0, Mathf.Abs(m_Direction.z));
			}

			// Curve strength grows with the angle away from straight ahead past AngleToStartCurve,
			// e.g. AngleToStartCurve 45, CurveMultiplier 10 and a 67.5 degree aim give 5.
			m_DummyFloat = Vector3.Angle(Vector3.forward, m_Direction.normalized);
			if (m_DummyFloat > AngleToStartCurve)
			{
				m_CurrCurveMultiplier = Mathf.Lerp(0, CurveMultiplier, Mathf.InverseLerp(AngleToStartCurve, 90, m_DummyFloat));
			}
			else
			{
				m_CurrCurveMultiplier = 0;
			}

			m_Direction.Set(m_Direction.x, 0, m_Direction.magnitude * ForwardMultiplier);
		}
		else
		{
			m_Direction.Set(-m_Direction.x, 0, -m_Direction.z);
			m_CurrCurveMultiplier = 0;
		}

		m_Direction *= OverallMultiplier;
		CalculateTrajectory();
		DrawTrajectory(DotsAmount, DotsOffset);
	}

	public void SetDotsColor(Color i_Color)
	{
		DotsMaterial.SetColor("_ColorMultiplier", i_Color);
	}

	public void OnReset()
	{
		foreach (var dot in m_DotChildren)
		{
			dot.enabled = true;
			dot.transform.localPosition = Vector3.zero;
		}
		transform.position = GameManager.Refs.Ball.transform.position;
	}

	[ContextMenu("Draw Trajectory")]
	public void CalculateTrajectory()
	{
		CalculatedTrajectoryPos.Clear();

		initPos = transform.position;
		// Each step adds Vel × fixedDeltaTime; in Curved mode Vel also gains a sideways term
		// against the aim's x, bending later points unless the curve multiplier is zero.
		Vel = m_Direction * 0.1f;
		CalculatedTrajectoryPos.Add(initPos);
		for (var i = 1; i < TrajectoryPoints; i++)
		{
			CalculatedTrajectoryPos.Add(CalculatedTrajectoryPos[i - 1] + Vel * Time.fixedDeltaTime);
			if (RemoteSettingsManager.FirebaseRemoteConfig.InputType == "Curved")
				Vel += Vector3.right * -m_Direction.x * 0.1f * m_CurrCurveMultiplier * Time.fixedDeltaTime * TrajectoryErrorCompensation;
		}
	}

	private void DrawTrajectory(int i_DotsAmount, int i_DotsOffset)
	{
		m_DummyInt = 0;
		m_DotOutsideOfCushion = false;
		// One cast, slightly below the ball along the aim, serves every dot; its normal is then
		// flattened to the horizontal plane.
		Physics.Raycast(transform.position - Vector3.up * 0.025f, m_Direction, out m_RaycastHit, 10000000f, 1 << LayerMask.NameToLayer(eLayers.Cushion.ToString()));

		m_DummyVector3.Set(m_RaycastHit.normal.x, 0, m_RaycastHit.normal.z);
		m_RaycastHit.normal = m_DummyVector3.normalized;
		for (var i = InitDistance; i < CalculatedTrajectoryPos.Count; i += i_DotsOffset)
		{
			// Each dot is scaled by SizeMultiplier raised to its index, so 0.9 gives the third dot
			// 0.81.
			m_DotChildren[m_DummyInt].transform.localScale = Vector3.one * Mathf.Pow(SizeMultiplier, m_DummyInt);
			m_DotChildren[m_DummyInt].transform.position = CalculatedTrajectoryPos[i];

			// Signed angle between the dot's offset from the hit point and the cushion line (the
			// normal turned 90 degrees about up); a positive value marks a dot past the cushion.
			m_DummyFloat = Vector3.SignedAngle((m_DotChildren[m_DummyInt].transform.position - m_RaycastHit.point).normalized, (Quaternion.Euler(0f, -90, 0f) * m_RaycastHit.normal).normalized, Vector3.up);

			if (m_RaycastHit.collider != null)
			{
				if (m_DummyFloat > 0 || m_DotOutsideOfCushion)
				{

					// The dot's distance beyond the hit is mirrored about the normal from the hit
					// point, so a dot 3 units out with a hit at 2 lands 1 unit back off the
					// cushion.
					m_DummyVector3 = m_Direction.normalized * (Vector3.Distance(transform.position, m_DotChildren[m_DummyInt].transform.position) - m_RaycastHit.distance);
					m_DummyVector3 = Vector3.Reflect(m_DummyVector3, m_RaycastHit.normal);

					m_DummyVector3 = m_RaycastHit.point + m_DummyVector3;

					m_DotChildren[m_DummyInt].transform.position = m_DummyVector3;

					// The first crossing dot stores the mirrored step between the two previous
					// dots, or the first trajectory step if there are fewer; later dots add that
					// step to their predecessor, so the path runs straight after the bounce.
					if (m_DummyInt <= (i_DotsAmount - 1) && !m_DotOutsideOfCushion)
					{
						m_DotOutsideOfCushion = true;
						if ((m_DummyInt - 2) >= 0)
						{
							m_BeforeCushionVector = Vector3.Reflect(m_DotChildren[m_DummyInt - 1].transform.position - m_DotChildren[m_DummyInt - 2].transform.position, m_RaycastHit.normal);
						}
						else
						{
							m_BeforeCushionVector = Vector3.Reflect(CalculatedTrajectoryPos[i_DotsOffset] - CalculatedTrajectoryPos[0], m_RaycastHit.normal);
						}
					}
					else
					{
						m_DotChildren[m_DummyInt].transform.position = m_DotChildren[m_DummyInt - 1].transform.position + m_BeforeCushionVector;
					}
				}
			}

			// With DotsAmount 6 and DotsAddedOnCushion 4, at most six dots show without a bounce
			// and ten with one.
			if (m_DummyInt >= i_DotsAmount && !m_DotOutsideOfCushion)
			{
				m_DotChildren[m_DummyInt].enabled = false;
			}
			else if (m_DummyInt >= (i_DotsAmount + DotsAddedOnCushion) && m_DotOutsideOfCushion)
			{
				m_DotChildren[m_DummyInt].enabled = false;
			}
			else
			{
				m_DotChildren[m_DummyInt].enabled = true;
			}
			m_DummyInt++;
			if (m_DummyInt >= m_DotChildren.Count)
			{
				break;
			}
		}
	}

	private void OnDrawGizmos()
	{
		for (var i = 0; i < CalculatedTrajectoryPos.Count; i++)
		{
			Gizmos.DrawSphere(CalculatedTrajectoryPos[i], TrajectorySpheresDebugRadius);
		}
	}

}
