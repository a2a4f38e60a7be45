using UnityEngine;

public static class ToolsMath
{

		/// <summary>
		//	±»数相对误差法，用于定点数比较大小
		//	r1、r2：比较的两个数
		//	tolerance：误差绝对值范围
		//	返回值：真 或假
		/// </summary>
		static public bool IsRealEqual (float r1, float r2, float tolerance)
		{

				if (Mathf.Abs (r2) <= tolerance) {
						if (Mathf.Abs (r1) > tolerance) {
								return false;
						}
				} else if (Mathf.Abs (r1 / r2 - 1.0f) > tolerance) {
						return false;
				}
				return true;
		}

		static public bool IsRealEqual (float r1, float r2)
		{
				float tolerance = 0.00000000001f;
				if (Mathf.Abs (r2) <= tolerance) {
						if (Mathf.Abs (r1) > tolerance) {
								return false;
						}
				} else if (Mathf.Abs (r1 / r2 - 1.0f) > tolerance) {
						return false;
				}
				return true;
		}

		static public bool IsZero (float r, float tolerance)
		{
				return ((r <= tolerance) && (r >= -tolerance));
		}

		static public bool IsZero (float r)
		{
				float tolerance = 0.00000000001f;
				return ((r <= tolerance) && (r >= -tolerance));
		}




		/// <summary>
		/// 两线段求交点
		/// </summary>
		static public LineIntersectType LineXLine (Vector2 p0, Vector2 p1, Vector2 p2, Vector2 p3, ref Vector2 xpt)
		{
				float A1 = p1.y - p0.y;
				float B1 = p0.x - p1.x;
				float C1 = A1 * p0.x + B1 * p0.y;

				float A2 = p3.y - p2.y;
				float B2 = p2.x - p3.x;
				float C2 = A2 * p2.x + B2 * p2.y;

				float det_k = A1 * B2 - A2 * B1;

				if (IsZero (det_k)) {
						return LineIntersectType.None;
				} else {
						int onL1 = 1, onL2 = 1;

						xpt.x = (B2 * C1 - B1 * C2) / det_k;
						xpt.y = (A1 * C2 - A2 * C1) / det_k;

						Vector2 minp = Vector2.Min (p0, p1);
						Vector2 maxp = Vector2.Max (p0, p1);
						if (minp.x <= xpt.x && xpt.x <= maxp.x
						    && minp.y <= xpt.y && xpt.y <= maxp.y) {
								onL1 = 1;
						} else {
								onL1 = 0;
						}

						minp = Vector2.Min (p2, p3);
						maxp = Vector2.Max (p2, p3);
						if (minp.x <= xpt.x && xpt.x <= maxp.x
						    && minp.y <= xpt.y && xpt.y <= maxp.y) {
								onL2 = 1;
						} else {
								onL2 = 0;
						}

						int onL = onL1 + 2 * onL2;
						switch (onL) {
						case 0:
								return LineIntersectType.OnBothExtend;
						case 1:
								return LineIntersectType.OnFirstLine;
						case 2:
								return LineIntersectType.OnSecondLine;
						default:
								return LineIntersectType.OnBothLine;
						}
				}
		}

}
