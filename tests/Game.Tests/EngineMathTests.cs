/*
 * Checks game helpers on the stub engine's maths: RandomGroup's weighted draws under a seeded
 * UnityEngine.Random, Line2D's nearest point, MathExt's point-in-polygon test on a triangle laid
 * out in x and z, and Util's week test.
 */
using GeometryAlgorithm;
using UnityEngine;
using Xunit;

// The game's geometry and random helpers, run on the engine stand-in's maths.
public class EngineMathTests
{
	[Fact]
	public void SpinWheelGroupDrawsEachNumberInProportionToItsTimes()
	{
		UnityEngine.Random.seed = 12345;
		RandomGroup group = new RandomGroup();
		group.AddNumber(1, 3);
		group.AddNumber(2, 1);
		group.AddNumber(3, 0);
		int[] counts = new int[4];
		for (int i = 0; i < 8000; i++)
			counts[group.random]++;
		// Number 0 was never added and 3 has times 0, so neither may come up; times 3 and 1 give
		// number 1 three draws in four, 0.75.
		Assert.Equal(0, counts[0] + counts[3]);
		Assert.InRange(counts[1] / 8000f, 0.72f, 0.78f);

		// The same seed gives the same draws.
		UnityEngine.Random.seed = 99;
		int first = group.random, second = group.random;
		UnityEngine.Random.seed = 99;
		Assert.Equal(first, group.random);
		Assert.Equal(second, group.random);
	}

	[Fact]
	public void Line2DRanksPointsByTheirDistanceFromTheLine()
	{
		Line2D line = new Line2D(new Vector2(0, 0), new Vector2(4, 0));
		// Distances to y = 0 are 3, 0.5 and 1; index 1 wins though x = 9 lies past the end at x =
		// 4, so the whole line counts, not the segment.
		Assert.Equal(1, line.ClosestPoint(new[] { new Vector2(1, 3), new Vector2(9, -0.5f), new Vector2(2, 1) }));
		// On a tie the first wins, whichever side of the line it lies on.
		Assert.Equal(0, line.ClosestPoint(new[] { new Vector2(5, -2), new Vector2(-3, 2) }));
	}

	[Fact]
	public void APointInsideASmallPolygonIsInsideAndOneOnItsEdgeIsNot()
	{
		var triangle = new System.Collections.Generic.List<Vector3> { new Vector3(0, 0, 0), new Vector3(3, 0, 3), new Vector3(0, 0, 3) };
		Assert.True(MathExt.CheckInsidePolygon1(new Vector3(0.5f, 0, 1.5f), triangle));
		Assert.False(MathExt.CheckInsidePolygon1(new Vector3(1.5f, 0, 1.5f), triangle));
		Assert.False(MathExt.CheckInsidePolygon1(new Vector3(4, 0, 2), triangle));
	}

	[Fact]
	public void TwoTimesShareAWeekOnlyFromItsMondayMidnight()
	{
		System.DateTime sunday = new System.DateTime(2026, 12, 13, 20, 0, 0);
		Assert.False(Util.IsInSameWeek(sunday, sunday.AddHours(12)));
		Assert.True(Util.IsInSameWeek(sunday.AddHours(5), sunday.AddHours(12)));
		// Going back 6 days 19 hours from Sunday 20:00 gives Monday 01:00 of the same week; going
		// back 21 hours more than 6 days gives the Sunday 23:00 before it.
		Assert.True(Util.IsInSameWeek(sunday.AddDays(-6).AddHours(-19), sunday));
		Assert.False(Util.IsInSameWeek(sunday.AddDays(-6).AddHours(-21), sunday));
	}
}
