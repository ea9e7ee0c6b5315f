namespace UnityStandardAssets.Water
{
	/// <summary>The water quality setting.</summary>
	public enum WaterQuality { High = 2, Medium = 1, Low = 0, }
}
