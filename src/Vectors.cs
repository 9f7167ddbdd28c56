/*
 * Preset Vector3 and Vector2 values kept as static readonly fields so callers can reuse them
 * instead of building new ones. The fixed ones are written out literally, and the uniform scales
 * are derived by multiplying the all-ones vector. The Vector2 scales run up to 1.9, while the
 * Vector3 ones stop at 1.5.
 */
using UnityEngine;

public static class Vectors
{
	#region Vector Variables
	
	/// <summary>
	/// Readonly stops the fields from being reassigned, and since Vector3 is a value type each read
	/// gives the caller its own copy.
	/// </summary>
	public static readonly Vector3 v3_zero = new Vector3(0.0f, 0.0f, 0.0f);
	public static readonly Vector3 v3_one = new Vector3(1.0f, 1.0f, 1.0f);
	public static readonly Vector3 v3_two = new Vector3(2.0f, 2.0f, 2.0f);
	public static readonly Vector3 v3_left = new Vector3(-1.0f, 0.0f, 0.0f);
	public static readonly Vector3 v3_right = new Vector3(1.0f, 0.0f, 0.0f);
    public static readonly Vector3 v3_up = new Vector3(0.0f, 1.0f, 0.0f);
    public static readonly Vector3 v3_down = new Vector3(0.0f, -1.0f, 0.0f);
    /// <summary>
    /// Static initializers run in textual order, so v3_one must stay above these lines; otherwise
    /// they would multiply a still-zero vector. v3_zero_point_five, for example, is (0.5, 0.5,
    /// 0.5).
    /// </summary>
    public static readonly Vector3 v3_zero_point_one = Vectors.v3_one * 0.1f;
    public static readonly Vector3 v3_zero_point_two = Vectors.v3_one * 0.2f;
    public static readonly Vector3 v3_zero_point_three = Vectors.v3_one * 0.3f;
    public static readonly Vector3 v3_zero_point_four = Vectors.v3_one * 0.4f;
    public static readonly Vector3 v3_zero_point_five = Vectors.v3_one * 0.5f;
    public static readonly Vector3 v3_zero_point_six = Vectors.v3_one * 0.6f;
    public static readonly Vector3 v3_zero_point_seven = Vectors.v3_one * 0.7f;
    public static readonly Vector3 v3_zero_point_eight = Vectors.v3_one * 0.8f;
    public static readonly Vector3 v3_zero_point_nine = Vectors.v3_one * 0.9f;
    public static readonly Vector3 v3_one_point_one = Vectors.v3_one * 1.1f;
    public static readonly Vector3 v3_one_point_two = Vectors.v3_one * 1.2f;
    public static readonly Vector3 v3_one_point_three = Vectors.v3_one * 1.3f;
    public static readonly Vector3 v3_one_point_four = Vectors.v3_one * 1.4f;
    public static readonly Vector3 v3_one_point_five = Vectors.v3_one * 1.5f;

    /// <summary>
    /// Vector2 counterparts of the presets above, with the same literal and derived forms.
    /// </summary>
    public static readonly Vector2 v2_zero = new Vector2(0.0f, 0.0f);
	public static readonly Vector2 v2_one = new Vector2(1.0f, 1.0f);
	public static readonly Vector2 v2_two = new Vector2(2.0f, 2.0f);
	public static readonly Vector2 v2_left = new Vector2(-1.0f, 0.0f);
	public static readonly Vector2 v2_right = new Vector2(1.0f, 0.0f);
    public static readonly Vector2 v2_up = new Vector2(0.0f, 1.0f);
    public static readonly Vector2 v2_down = new Vector2(0.0f, -1.0f);
    /// <summary>
    /// Relies on v2_one being initialized first, as the Vector3 scales rely on v3_one;
    /// v2_zero_point_five is (0.5, 0.5).
    /// </summary>
    public static readonly Vector2 v2_zero_point_one = Vectors.v2_one * 0.1f;
    public static readonly Vector2 v2_zero_point_two = Vectors.v2_one * 0.2f;
    public static readonly Vector2 v2_zero_point_three = Vectors.v2_one * 0.3f;
    public static readonly Vector2 v2_zero_point_four = Vectors.v2_one * 0.4f;
    public static readonly Vector2 v2_zero_point_five = Vectors.v2_one * 0.5f;
    public static readonly Vector2 v2_zero_point_six = Vectors.v2_one * 0.6f;
    public static readonly Vector2 v2_zero_point_seven = Vectors.v2_one * 0.7f;
    public static readonly Vector2 v2_zero_point_eight = Vectors.v2_one * 0.8f;
    public static readonly Vector2 v2_zero_point_nine = Vectors.v2_one * 0.9f;
    public static readonly Vector2 v2_one_point_one = Vectors.v2_one * 1.1f;
    public static readonly Vector2 v2_one_point_two = Vectors.v2_one * 1.2f;
    public static readonly Vector2 v2_one_point_three = Vectors.v2_one * 1.3f;
    public static readonly Vector2 v2_one_point_four = Vectors.v2_one * 1.4f;
    public static readonly Vector2 v2_one_point_five = Vectors.v2_one * 1.5f;
    /// <summary>
    /// These four scales from 1.6 to 1.9 exist only for Vector2.
    /// </summary>
    public static readonly Vector2 v2_one_point_six = Vectors.v2_one * 1.6f;
    public static readonly Vector2 v2_one_point_seven = Vectors.v2_one * 1.7f;
    public static readonly Vector2 v2_one_point_eight = Vectors.v2_one * 1.8f;
    public static readonly Vector2 v2_one_point_nine = Vectors.v2_one * 1.9f;
	#endregion
}
