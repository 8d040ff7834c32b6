// The Loading scene: the progress bar that runs while the chosen scene loads.
using UnityEngine;

public static class LoadingScene
{
	public static void Build()
	{
		global::Build.Camera(new Vector3(0, 0, -10));
		// The Loading component receives its background and progress bar through fields set right
		// after it is created.
		Loading loading = new GameObject("Loading").AddComponent<Loading>();
		loading.m_loading_background = Art("LoadingBackground", new Vector3(0, 0, 0), new Vector3(7, 11.6f, 0.1f));
		loading.m_loading_progress = Art("LoadingProgress", new Vector3(-13, -3, -0.5f), new Vector3(2, 0.3f, 0.1f));
	}

	/// <summary>
	/// Like Build.Box but without a collider, so this art is seen but never touched.
	/// </summary>
	static GameObject Art(string name, Vector3 position, Vector3 size)
	{
		GameObject art = global::Build.Empty(name, null, position);
		art.transform.localScale = size;
		art.AddComponent<Renderer>();
		return art;
	}
}
