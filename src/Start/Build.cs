// The scene builders' shared helpers: blank art (a renderer, a collider, a size) and texts.
using UnityEngine;

public static class Build
{
	// An empty object under parent at a local position.
	public static GameObject Empty(string name, Transform parent, Vector3 position)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = position;
		return obj;
	}

	// A visible, touchable box of the given size.
	public static GameObject Box(string name, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject obj = Empty(name, parent, position);
		obj.transform.localScale = size;
		obj.AddComponent<Renderer>();
		obj.AddComponent<Collider>();
		return obj;
	}

	// A text that is seen, not touched.
	public static TextMesh Label(string name, Transform parent, Vector3 position, string text)
	{
		GameObject label = Empty(name, parent, position);
		label.AddComponent<Renderer>();
		TextMesh mesh = label.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	// The scene's "Main Camera", tagged as the main one.
	public static GameObject Camera(Vector3 position)
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = position;
		camera.AddComponent<UnityEngine.Camera>();
		return camera;
	}

	// A plugin prefab: an object with the plugin's component.
	public static GameObject Plugin<T>(string name) where T : Component
	{
		GameObject plugin = new GameObject(name);
		plugin.AddComponent<T>();
		return Engine.Prefab(plugin);
	}

	// A text with a renderer and a box to touch.
	public static TextMesh Text(string name, Transform parent, Vector3 position, string text = "")
	{
		TextMesh mesh = Box(name, parent, position, new Vector3(1f, 0.3f, 0.1f)).AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}
}
