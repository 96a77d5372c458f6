using UnityEngine;
using System.Collections.Generic;

using GeometryAlgorithm;

public static class MathExt
{
	/// <summary>
	/// Returns exactly 15 centers in rows of 1, 2, 3, 4 and 5, each row listed in reverse order.
	/// The rack grows away from firstPos along direction on the x-z plane.
	/// </summary>
	public static List<Vector3> MakeBallsTriangle(Vector3 firstPos, Vector3 direction, float ballRadius)
	{
		//normalize向量
		var dirNorm = direction.normalized;
		//方向向量在x-z平面内旋转90度得到的垂直向量
		var right = new Vector3(-dirNorm.z, dirNorm.y, dirNorm.x);
		//与right相反方向的垂直向量
		var left = new Vector3(dirNorm.z, dirNorm.y, -dirNorm.x);

		//与方向向量成30度的两个偏移方向
		var leftOver = (dirNorm * Mathf.Sqrt(3) + right).normalized;
		// sqrt(3)*dir ± perpendicular points 30° off the axis, so neighbouring balls are 2r apart
		// and touch.
		var rightOver = (dirNorm * Mathf.Sqrt(3) + left).normalized;
		var ret = new List<Vector3>();
		var list = new List<Vector3>();
		var tempList = new List<Vector3>();
		list.Add(firstPos);
		// Stops only after a whole row is added; 15 is reached exactly after the fifth row
		// (1+2+3+4+5).
		while (ret.Count < 15)

		{
			for (int i = 0; i < list.Count; i++)
			{
				//沿第一个偏移方向计算下一排球心的位置，距离为2倍半径
				tempList.Add(list[i] + leftOver * ballRadius * 2);
				if (i == list.Count - 1)
				{
					//该排最后一个球再沿第二个偏移方向计算一个球心的位置
					tempList.Add(list[i] + rightOver * ballRadius * 2);
				}
			}
			list.Reverse();
			ret.AddRange(list);

			list.Clear();
			list.AddRange(tempList);
			tempList.Clear();
		}
		return ret;
	}

	public static List<int> GetRandomNumList(int startNum, int count)
	{
		List<int> list = new List<int>();
		for (int i = startNum; i < startNum + count; i++)
		{
			list.Add(i);
		}

		// Each slot swaps with one from the rest of the list, so every ordering is equally likely.
		for (int i = 0; i < list.Count; i++)
		{
			int rand = Random.Range(i, list.Count);
			int temp = list[i];
			list[i] = list[rand];
			list[rand] = temp;
		}
		return list;
	}

	public static Vector2 RotateVector(Vector2 vec, float rotAngle)
	{
		// Rotating about Vector3.back makes a positive angle turn clockwise in the x-y plane.
		Quaternion rotationMat = Quaternion.AngleAxis(rotAngle, Vector3.back);
		return rotationMat * vec;
	}

	public static bool IsFrontFace(Vector2 vec1, Vector2 vec2)
	{
		// The z part of the 2D cross product; it is negative when vec2 lies clockwise of vec1.
		float y = (vec1.x * vec2.y) - (vec1.y * vec2.x);
		return y < 0;
	}

	/// <summary>
	/// Mirror a vector by a Normal
	/// </summary>
	/// <returns>The mirror.</returns>
	/// <param name="vec">Vec.</param>
	/// <param name="normal">the normal vector, normalized inside.</param>
	public static Vector2 MirrorVector(Vector2 vec, Vector2 normal)
	{
		// The input is negated before Reflect, so a vector coming in toward the surface comes back
		// out mirrored across the normal line.
		return Vector2.Reflect(-vec, normal.normalized);
	}

	public static bool IsPointOnLine(Vector3 start, Vector3 end, Vector3 point)
	{
		if (start == point || end == point)
			return true;

		var vecToStart = point - start;
		var vecToEnd = point - end;
		// An angle of 180° means point is between the ends and 0° means it is beyond them, so the
		// test is for the infinite line, not just the segment.
		var angle = Vector3.Angle(vecToStart, vecToEnd);
		return Mathf.Approximately(angle, 0) || Mathf.Approximately(angle, 180);
	}

	/// <summary>
	/// 计算关于指定直线对称的点
	/// </summary>
	/// <param name="line1">The first line point.</param>
	/// <param name="line2">The second line point.</param>
	/// <param name="point">The point that need to be calculate.</param>
	public static Vector2 GetSymmetryPoint(Vector2 line1, Vector2 line2, Vector2 point)
	{
		var pedal = GetPedal2(line1, line2, point);
		return pedal + (pedal - point);
	}

	/// <summary>
	/// 判断线段与圆是否相交.
	/// </summary>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="circleCenter">Circle center.</param>
	/// <param name="radius">Radius.</param>
	public static bool LineSegmentCircleOverlap(Vector2 start, Vector2 end, Vector2 circleCenter, float radius)
	{
		float sqRad = radius * radius;
		bool startInCircle = (start - circleCenter).sqrMagnitude <= sqRad;
		bool endInCircle = (end - circleCenter).sqrMagnitude <= sqRad;
		// One end inside and one outside always crosses the circle. Both inside means the segment
		// never reaches the boundary, so it counts as no overlap.
		if (startInCircle ^ endInCircle)
		{
			return true;
		}
		if (startInCircle && endInCircle)
		{
			return false;
		}
		return (new Segment3D(start, end).NearestPoint(circleCenter) - (Vector3)circleCenter).sqrMagnitude <= sqRad;
	}

	/// <summary>
	/// 计算线段（1个）与圆的交点（1个）, 前提条件：线段要与圆有交点
	/// </summary>
	/// <returns>The segment circle overlap value.</returns>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="circleCenter">Circle center.</param>
	/// <param name="radius">Radius.</param>
	public static Vector2 LineSegmentCircleOverlapPoint(Vector2 start, Vector2 end, Vector2 circleCenter, float radius)
	{
		if (!LineSegmentCircleOverlap(start, end, circleCenter, radius))
			throw new System.Exception("Line segment and circle not intersect.");

		Line3D line = new Line3D(start, end);
		var projectPoint = (Vector2)line.ProjectPoint(circleCenter);
		var distanceToCenter = (projectPoint - circleCenter).magnitude;
		//半径和投影点到圆心的距离用勾股定理计算出交点到投影点的距离，然后再乘以直线方向计算出直线上的交点
		float distanceToOveralp = Mathf.Sqrt(radius * radius - distanceToCenter * distanceToCenter);
		var directionOnLine = (end - start).normalized;
		var offset = directionOnLine * distanceToOveralp;
		// The crossing nearer start is tried first; whichever crossing lies on the segment within
		// 0.0001 is returned.
		Vector2 overlapPoint = projectPoint - offset;
		if (PointOnLineSegment2D(start, end, overlapPoint, 0.0001f))
			return overlapPoint;
		overlapPoint = projectPoint + offset;
		if (PointOnLineSegment2D(start, end, overlapPoint, 0.0001f))
			return overlapPoint;
		throw new System.Exception("Should never here.");
	}

	/// <summary>
	/// 判断两条线段是否相交
	/// </summary>
	/// <returns><c>true</c>, if overlap was lined, <c>false</c> otherwise.</returns>
	/// <param name="p1">线段1起点.</param>
	/// <param name="p2">线段1终点.</param>
	/// <param name="p3">线段2起点.</param>
	/// <param name="p4">线段2终点.</param>
	public static bool LineSegmentOverlap(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
	{
		float[] ks = GetOverlapK(p1, p2, p3, p4);
		return ks[0] >= 0 && ks[0] <= 1 && ks[1] >= 0 && ks[1] <= 1;
	}

	/// <summary>
	/// 两条直线相交时，计算交点, 前提条件：两条直线肯定有交点
	/// </summary>
	/// <returns>相交的点</returns>
	/// <param name="p1">P1.</param>
	/// <param name="p2">P2.</param>
	/// <param name="p3">P3.</param>
	/// <param name="p4">P4.</param>
	public static Vector2 LineSegmentOverlapPoint(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
	{
		float[] ks = GetOverlapK(p1, p2, p3, p4);
		return new Vector2(p3.x + (p4.x - p3.x) * ks[1], p3.y + (p4.y - p3.y) * ks[1]);
	}

	/// <summary>
	/// Returns the parameters along p1-p2 and along p3-p4 at the intersection. For parallel lines
	/// the denominator is 0 and the results are infinite or NaN.
	/// </summary>
	static float[] GetOverlapK(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
	{
		float dx12 = p2.x - p1.x;
		float dx34 = p4.x - p3.x;
		float dx31 = p3.x - p1.x;
		float dy12 = p2.y - p1.y;
		float dy34 = p4.y - p3.y;
		float dy31 = p3.y - p1.y;
		float k12 = (dx31 * dy34 - dx34 * dy31) / (dy34 * dx12 - dx34 * dy12);
		float k34 = (dx31 * dy12 - dx12 * dy31) / (dy34 * dx12 - dx34 * dy12);
		return new float[2] { k12, k34 };
	}

	/// <summary>
	/// 获取点到线（直线）的最短距离
	/// </summary>
	/// <param name="lineStart">Line start.</param>
	/// <param name="lineEnd">Line end.</param>
	/// <param name="point">Point.</param>
	public static float GetPointToLineDis(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		var pedal = GetPedal2(lineStart, lineEnd, point);
		return (pedal - point).magnitude;
	}

	/// <summary>
	/// Points the on line segment2D.
	/// </summary>
	/// <returns><c>true</c> if this instance point on line segment2D the specified start end point delta; otherwise, <c>false</c>.</returns>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	/// <param name="point">Point.</param>
	/// <param name="delta">Delta 允许误差.</param>
	public static bool PointOnLineSegment2D(Vector2 start, Vector2 end, Vector2 point, float delta)
	{
		return (new Segment3D(start, end).NearestPoint(point) - (Vector3)point).sqrMagnitude <= delta * delta;
	}

	/// <summary>
	/// Points the on line segment2 d another implementation.
	/// </summary>
	/// <returns><c>true</c> if this instance point on line segment2 d another implementation the specified point start end; otherwise, <c>false</c>.</returns>
	/// <param name="point">Point.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	public static bool PointOnLineSegment2DAnotherImplementation(Vector2 start, Vector2 end, Vector2 point)
	{
		return Math.IsLeft(start, end, point) == 0 && Vector2.Dot(start - point, end - point) <= 0;
	}

	/// <summary>
	/// 使用线性代数计算点到线的垂直点
	/// </summary>
	/// <returns>返回垂直点向量.</returns>
	/// <param name="lineStart">Line start.</param>
	/// <param name="lineEnd">Line end.</param>
	/// <param name="point">Point.</param>
	public static Vector2 GetPedal2(Vector2 lineStart, Vector2 lineEnd, Vector2 point)
	{
		return GetPedal3(lineStart, lineEnd, point);
	}

	public static Vector3 GetPedal3(Vector3 lineStart, Vector3 lineEnd, Vector3 point)
	{
		Line3D line = new Line3D(lineStart, lineEnd);
		return line.ProjectPoint(point);
	}

	/// <summary>
	/// Even-odd ray cast on the x-z plane with y ignored. Points on a vertex or edge give false.
	/// </summary>
	public static bool CheckInsidePolygon1(Vector3 point, List<Vector3> polygonPoints)
	{
		int polygonPointTotal = 0;

		for (int i = 0; i < polygonPoints.Count; i++)
		{
			Vector3 pointA = polygonPoints[i];
			Vector3 pointB = polygonPoints[(i + 1) % polygonPoints.Count];

			if ((point == pointA) || (point == pointB))
			{
				polygonPointTotal = 0;

				break;
			}

			if ((point.z > ((pointA.z > pointB.z) ? pointA.z : pointB.z)) || (point.z < ((pointA.z < pointB.z) ? pointA.z : pointB.z)))
			{
				continue;
			}

			if ((point.z < ((pointA.z > pointB.z) ? pointA.z : pointB.z)) && (point.z > ((pointA.z < pointB.z) ? pointA.z : pointB.z)))
			{
				if (pointB.x == pointA.x)
				{
					if (point.x == pointA.x)
					{
						polygonPointTotal = 0;

						break;
					}
					else
					{
						if (point.x < pointA.x)
						{
							polygonPointTotal += 1;
						}
					}
				}
				else
				{
					double cutPointX = ((((point.z - pointA.z) * (double)(pointB.x - pointA.x)) / (pointB.z - pointA.z)) + pointA.x);

					// A crossing at the point itself means the point is on the edge.
					if (cutPointX == point.x)
					{
						polygonPointTotal = 0;

						break;
					}

					if (cutPointX > point.x)
					{
						polygonPointTotal += 1;
					}
				}
			}
			else
			{
				if (point.z != pointA.z)
				{
					if (point.z == pointB.z)
					{
						if (point.x < pointB.x)
						{
							// Skips edges at the same z so a vertex touched by the ray is counted
							// once.
							do
							{
								++i;
							}
							while (polygonPoints[(i + 1) % polygonPoints.Count].z == pointB.z);

							Vector3 pointC = polygonPoints[(i + 1) % polygonPoints.Count];
							if ((point.z <= ((pointA.z > pointC.z) ? pointA.z : pointC.z)) && (point.z >= ((pointA.z < pointC.z) ? pointA.z : pointC.z)))
							{
								polygonPointTotal += 1;
							}
						}
					}
				}
			}
		}

		if (polygonPointTotal % 2 != 0)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// 已知一个值的sin值或cos值，求他的cos值或sin值 
	/// </summary>
	/// <returns>The cos conversion.</returns>
	public static float SinCosConversion(float sinOrCosValue)
	{
		// Returns only the non-negative root; the input must lie in [-1, 1] or the result is NaN.
		return Mathf.Sqrt(1 - (sinOrCosValue * sinOrCosValue));
	}

	/// <summary>
	/// 已知一个向量，求它的垂直向量
	/// </summary>
	/// <returns>The perpendicular vector.</returns>
	/// <param name="knownVector">Known vector.</param>
	public static Vector2 GetPerpendicularVector(Vector2 knownVector)
	{
		if ((knownVector.x == 0) || (knownVector.y == 0))
		{
			// On an axis, swapping the parts gives a perpendicular, e.g. (3,0) gives (0,3). The
			// zero vector gives zero.
			return new Vector2(knownVector.y, knownVector.x);
		}

		// (1/x, -1/y) has a dot product with (x, y) of 1 - 1 = 0. The result is not normalized.
		return new Vector2(1 / knownVector.x, -1 / knownVector.y);
	}

	/// <summary>
	/// 已知radius半径，求弧度
	/// </summary>
	/// <returns>The circle arc radian.</returns>
	/// <param name="distance">Distance.</param>
	/// <param name="radius">Radius.</param>
	public static float GetCircleArcRadian(float distance, float radius)
	{
		return distance / radius;
	}

	/// <summary>
	/// 将向量向法线向量上投影
	/// </summary>
	/// <param name="vec">Vec.</param>
	/// <param name="normal">Normal.</param>
	public static Vector2 Project(this Vector2 vec, Vector2 normal)
	{
		normal = normal.normalized;
		return normal * Vector2.Dot(vec, normal);
	}

	public static bool FloatApproximately(float value1, float value2, float delta = 0.00001f)
	{
		return Mathf.Abs(value1 - value2) < delta;
	}
}
