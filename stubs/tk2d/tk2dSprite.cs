// Stand-in for 2D Toolkit's sprites, text mesh and text input: plain values, no art (a sprite is a unit square times its scale).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {

	[SerializeField]
	Color spriteColor = Color.white;
	[SerializeField]
	Vector3 spriteScale = new Vector3(1, 1, 1);

	public Color color {
		get { return spriteColor; }
		set { spriteColor = value; }
	}

	public Vector3 scale {
		get { return spriteScale; }
		set { spriteScale = value; }
	}

	/// <summary>
	/// A unit square times the scale, centred on the transform's position.
	/// </summary>
	public Bounds GetBounds () {
		return new Bounds(transform.position, new Vector3(spriteScale.x, spriteScale.y, 0));
	}
}

public class tk2dSprite : tk2dBaseSprite {
}

public class tk2dTiledSprite : tk2dBaseSprite {

	[SerializeField]
	Vector2 tiledDimensions = new Vector2(100, 100);

	/// <summary>
	/// Size in pixels.
	/// </summary>
	public Vector2 dimensions {
		get { return tiledDimensions; }
		set { tiledDimensions = value; }
	}
}

public class tk2dTextMesh : MonoBehaviour {

	[SerializeField]
	string meshText = string.Empty;
	[SerializeField]
	Color meshColor = Color.white;

	public string text {
		get { return meshText; }
		set { meshText = value; }
	}

	public Color color {
		get { return meshColor; }
		set { meshColor = value; }
	}
}

public class tk2dUITextInput : MonoBehaviour {
}
