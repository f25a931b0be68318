// Stand-in for the ex2D sprite plug-in: sprites, fonts and gauge bars keep their state (text, colour,
// size, bar value); nothing is drawn. Its classes are global, as in ex2D 1.x; the namespaces exist
// because the scripts name them in using lines.
using UnityEngine;

namespace ex2D { internal static class Namespace { } }
namespace ex2D.Anim { internal static class Namespace { } }
namespace ex2D.Detail { internal static class Namespace { } }

public class exPlane : MonoBehaviour
{
	public float width = 100f;
	public float height = 100f;

	// The plane's rect in its own space, centred on its origin.
	public Rect boundingRect { get { return new Rect(-width * 0.5f, -height * 0.5f, width, height); } }

	public virtual void Commit() { }
}

public class exClipping : exPlane { }

public class exSpriteBase : exPlane
{
	public Color color = Color.white;
}

public class exSprite : exSpriteBase { }

public class exSpriteFont : exSpriteBase
{
	public string text = "";
}

public class exSpriteBorder : exSpriteBase { }

public class exSpriteBorderGaugeBar : exSpriteBorder
{
	public float barValue;
}

public class exCollisionHelper : MonoBehaviour
{
	// Fits the object's BoxCollider to its plane.
	public void UpdateCollider()
	{
		exPlane plane = GetComponent<exPlane>();
		BoxCollider box = GetComponent<BoxCollider>();
		if (plane == null || box == null) return;
		box.center = Vector3.zero;
		box.size = new Vector3(plane.width, plane.height, box.size.z);
	}
}
