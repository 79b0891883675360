using UnityEngine;

/// <summary>
/// Serializable colour table for the floating score of an explosion, one colour per jewel type.
/// </summary>
[System.Serializable]
public class ParticlesColor
{
	// Jewel types 0 to 6, in the order of the jewel sprites.
	public Color[] _colors = new Color[] {
		new Color(1.0f, 0.25f, 0.25f, 1.0f),
		new Color(1.0f, 0.6f, 0.15f, 1.0f),
		new Color(1.0f, 0.9f, 0.2f, 1.0f),
		new Color(0.35f, 0.9f, 0.3f, 1.0f),
		new Color(0.3f, 0.6f, 1.0f, 1.0f),
		new Color(0.75f, 0.4f, 1.0f, 1.0f),
		new Color(1.0f, 0.5f, 0.8f, 1.0f)
	};

	/// <summary>
	/// Types outside the table (bombs, downfall pieces and boxes use 100 to 999) get white.
	/// </summary>
	public Color getParticlesColor(int type)
	{
		if (type < 0 || type >= _colors.Length)
		{
			return Color.white;
		}
		return _colors[type];
	}
}
