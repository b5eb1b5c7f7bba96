using UnityEngine;

/// <summary>
/// Shared UI colours.
/// </summary>
public static class myColor
{
	public static Color redColor = Color.red;
	public static Color whiteColor = Color.white;
}
