using UnityEngine;

/// <summary>
/// What the engine's editor does from a scene file: creates objects in place and adds their
/// components, for the scene builders.
/// </summary>
public static class Build
{
	public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
	{
		return Obj(name, parent, x, y, z).AddComponent<T>();
	}

	public static tk2dTextMesh Text(string name, Transform parent, string text = "", float x = 0, float y = 0, float z = 0)
	{
		tk2dTextMesh mesh = Add<tk2dTextMesh>(name, parent, x, y, z);
		mesh.text = text;
		return mesh;
	}

	public static T Sprite<T>(string name, Transform parent, string sprite, float x = 0, float y = 0, float z = 0) where T : tk2dBaseSprite
	{
		T s = Add<T>(name, parent, x, y, z);
		if (sprite != null)
		{
			s.SetSprite(sprite);
		}
		return s;
	}

	/// <summary>
	/// A named button whose click sends message to target, as a tk2dButton does.
	/// </summary>
	public static tk2dButton Button(string name, Transform parent, GameObject target, string message, float x = 0, float y = 0, float z = 0)
	{
		tk2dButton button = Add<tk2dButton>(name, parent, x, y, z);
		button.targetObject = target;
		button.messageName = message;
		return button;
	}

	public static BoxCollider Collider(GameObject go, float width, float height)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		return box;
	}

	/// <summary>
	/// The money panel, with the coins that a gain shows.
	/// </summary>
	public static PanelMoney Money(float x, float y)
	{
		PanelMoney money = Add<PanelMoney>("PanelMoney", null, x, y, -20);
		money.text = Text("Text", money.transform, "", 0, 0, -1);
		GameObject anime = Host.Prefab("MoneyAnime");
		Sprite<tk2dSprite>("Coins", anime.transform, "coins");
		money.animePrefab = anime;
		return money;
	}

	/// <summary>
	/// The scene camera: orthographic, 600 world units high at size 300.
	/// </summary>
	public static Camera Camera(float x, float y, float size = 300)
	{
		Camera camera = Add<Camera>("Main Camera", null, x, y, -500);
		camera.orthographic = true;
		camera.orthographicSize = size;
		return camera;
	}
}
