// Stand-in for the engine's attributes (and the UI/Rendering namespaces the game names), written from the game's callers.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class TextAreaAttribute : Attribute
	{
		public TextAreaAttribute(int minLines, int maxLines) { }
	}

	// No AttributeUsage: the game puts it on methods too. Instantiate copies the fields that carry it.
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	// AddComponent adds the required components first.
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{ m_Type0 = requiredComponent; m_Type1 = requiredComponent2; m_Type2 = requiredComponent3; }
	}
}

// The game has `using` lines for these; nothing in them is used. A namespace is only seen from
// another assembly when it holds a type, hence the empty internal ones.
namespace UnityEngine.UI { static class NamespaceMarker { } }
namespace UnityEngine.Rendering { static class NamespaceMarker { } }
