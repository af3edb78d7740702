// Stand-in for the PoolManager plug-in (not to be had here): the scene's spawn pools by name, each spawning active copies
// and taking despawned ones off the screen.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool> ();
}

public class SpawnPool : MonoBehaviour
{
	void Awake ()
	{
		PoolManager.Pools [gameObject.name] = this;
	}

	public Transform Spawn (Transform prefab, Vector3 position, Quaternion rotation)
	{
		return ((GameObject)Instantiate (prefab.gameObject, position, rotation)).transform;
	}

	public void Despawn (Transform instance)
	{
		instance.gameObject.SetActive (false);
	}
}
