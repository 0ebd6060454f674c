// Stand-in for Unity's engine (UnityEngine): Matrix4x4, as much as a camera's projection takes.
namespace UnityEngine
{
	/// <summary>
	/// Cells are named by row, then column, and * sets each cell to row r of a times column c of b.
	/// </summary>
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03;
		public float m10, m11, m12, m13;
		public float m20, m21, m22, m23;
		public float m30, m31, m32, m33;

		public static Matrix4x4 identity
		{
			get { return Scale(Vector3.one); }
		}

		public static Matrix4x4 Scale(Vector3 vector)
		{
			return new Matrix4x4 { m00 = vector.x, m11 = vector.y, m22 = vector.z, m33 = 1f };
		}

		float[] Cells()
		{
			return new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			float[] x = a.Cells(), y = b.Cells(), c = new float[16];
			for (int i = 0; i < 16; i++)
			{
				for (int k = 0; k < 4; k++)
				{
					c[i] += x[i / 4 * 4 + k] * y[k * 4 + i % 4];
				}
			}
			return new Matrix4x4
			{
				m00 = c[0], m01 = c[1], m02 = c[2], m03 = c[3], m10 = c[4], m11 = c[5], m12 = c[6], m13 = c[7],
				m20 = c[8], m21 = c[9], m22 = c[10], m23 = c[11], m30 = c[12], m31 = c[13], m32 = c[14], m33 = c[15]
			};
		}
	}
}
