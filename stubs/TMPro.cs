// Stand-in for TextMesh Pro, written from the game's callers: the text is kept, nothing is drawn.
using UnityEngine;

namespace TMPro
{
	public class TMP_FontAsset : ScriptableObject { }

	public class TextMeshPro : MonoBehaviour
	{
		[field: SerializeField] public string text { get; set; } = "";
		[field: SerializeField] public Color color { get; set; } = Color.white;
		[field: SerializeField] public TMP_FontAsset font { get; set; }
	}
}
