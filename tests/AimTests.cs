/*
 * Checks the ten aim dots that a drag lays out. Each test starts a game, presses at screen point
 * (400, 400) and drags to a chosen point. It then reads the dots' world positions, or sets
 * TrajectoryDesigner fields and calls its methods directly.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class AimTests : SceneTest
{
	static TrajectoryDesigner Aim { get { return Get<TrajectoryDesigner>("TrajectoryDesigner"); } }
	static MeshRenderer[] Dots { get { return Enumerable.Range(0, 10).Select(i => Get<MeshRenderer>("Dots/Dot " + i)).ToArray(); } }

	/// <summary>
	/// Starts from the freshly built scene. The waits let frames run between the start click, the
	/// press and the move. Returns the world positions in dot order 0 to 9.
	/// </summary>
	static Vector3[] drag(int i_X, int i_Y)
	{
		Run("wait 0.1", "click OnGame_Start", "press 400 400", "wait 0.05", $"move {i_X} {i_Y}", "wait 0.05");
		return Dots.Select(dot => dot.transform.position).ToArray();
	}

	[Fact]
	public void APullBackLaysTheDotsAheadAndBouncesThemOffTheCushion()
	{
		Vector3[] dots = drag(400, 250);
		// A drag straight up from the press point keeps every dot at x 0, to three places. Z rises
		// through dot 2 while staying under 0.5, and dot 4 falls back below dot 3.
		Assert.All(dots, dot => Assert.Equal(0, dot.x, 3));
		Assert.True(dots[0].z > 0 && dots[2].z > dots[1].z && dots[2].z < 0.5f);
		Assert.True(dots[4].z < dots[3].z && dots[3].z < 0.5f);
		Assert.All(Dots, dot => Assert.True(dot.enabled));
		// Moving past the press point to the other side is expected to collapse every dot to the
		// world origin.
		Run("move 400 550", "wait 0.05");
		Assert.All(Dots, dot => Assert.Equal(Vector3.zero, dot.transform.position));
	}

	[Theory]
	[InlineData(45, false)]
	[InlineData(30, true)]
	public void AnAimPastAngleToStartCurveBendsTheDots(float i_AngleToStartCurve, bool i_IsBent)
	{
		Aim.AngleToStartCurve = i_AngleToStartCurve;
		// This drag is 126 right and 150 up of the press point, about 40 degrees (atan 0.84) off
		// straight. Only the 30-degree threshold lies below that, so only that case bends.
		Vector3[] dots = drag(526, 250);
		// Dots on one straight line through the origin share their x/z ratio, so a change above
		// 0.01 between dots 0 and 1 means the path bends.
		Assert.Equal(i_IsBent, Math.Abs(dots[1].x / dots[1].z - dots[0].x / dots[0].z) > 0.01f);
	}

	[Fact]
	public void HideDotsHidesEveryDotAndOnResetBringsThemBack()
	{
		drag(400, 250);
		Aim.HideDots();
		// Dot 6 is read after hiding, so hiding must not move it.
		Assert.Equal(Dots[6].transform.position, Aim.LastDotPosition);
		Assert.All(Dots, dot => Assert.False(dot.enabled));
		Aim.OnReset();
		Assert.All(Dots, dot => Assert.True(dot.enabled && dot.transform.localPosition == Vector3.zero));
	}
}
