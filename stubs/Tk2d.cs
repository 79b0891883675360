// Stand-in for the 2D Toolkit classes, written from the game's callers: sprites keep what is set on them, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class tk2dBaseSprite : MonoBehaviour
{
	[field: SerializeField] public string spriteName { get; private set; }
	[field: SerializeField] public Color color { get; set; } = Color.white;
	[field: SerializeField] public Vector3 scale { get; set; } = Vector3.one;
	[field: SerializeField] public bool FlipX { get; set; }
	public void SetSprite(string spriteName) { this.spriteName = spriteName; }
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dClippedSprite : tk2dBaseSprite
{
	[field: SerializeField] public Rect ClipRect { get; set; } = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTiledSprite : tk2dBaseSprite { }

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget = null;
	public string SendMessageOnDownMethodName = "";
	public string SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "";

	// Stand-in only (host): a press and release on an active item sends the down, up and click
	// messages, each with the item, to sendMessageTarget; an empty name is skipped.
	public void SimulateClick()
	{
		if (!gameObject.activeInHierarchy) return;
		foreach (var m in new[] { SendMessageOnDownMethodName, SendMessageOnUpMethodName, SendMessageOnClickMethodName })
			if (!string.IsNullOrEmpty(m) && sendMessageTarget != null) sendMessageTarget.SendMessage(m, this);
	}
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	[SerializeField] List<string> spriteNames = new List<string>();

	// Each new name gets the next id.
	public int GetSpriteIdByName(string name)
	{
		int id = spriteNames.IndexOf(name);
		if (id < 0) { id = spriteNames.Count; spriteNames.Add(name); }
		return id;
	}
}

public class tk2dStaticSpriteBatcher : MonoBehaviour
{
	[Flags] public enum Flags { None = 0, GenerateCollider = 1 }

	public tk2dBatchedSprite[] batchedSprites = null;
	[SerializeField] Flags flags = Flags.GenerateCollider;

	public void SetFlag(Flags mask, bool value) => flags = value ? flags | mask : flags & ~mask;
	// There is no mesh to make: the batch keeps its sprites as they were set.
	public void Build() { }
}

[Serializable]
public class tk2dBatchedSprite
{
	public string name = "";
	public int spriteId = 0;
	public tk2dSpriteCollectionData spriteCollection = null;
	public Vector3 position = Vector3.zero;
	public Vector3 baseScale = Vector3.one;
	public Vector3 localScale = Vector3.one;
	public Matrix4x4 relativeMatrix;
}
