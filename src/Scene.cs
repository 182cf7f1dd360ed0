/*
 * Per-scene component that registers itself as the current scene. In Start it collects
 * ground-level spawn points from the children of PropBornRootPosition.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 每个场景的插件
/// </summary>
public class Scene : MonoBehaviour
{
	public static Scene CurrentScene;
	public Camera sceneCamera;
	public Transform PlayerStartPosition;
	public Transform[] MonsterRebornPositions;

	public Transform PropBornRootPosition;
	private List<Vector3> AllPropBornPositions = new List<Vector3>();
	void Start ()
	{
		CurrentScene = this;
		
		AllPropBornPositions.Clear();
		//道具生成的地点
		if (PropBornRootPosition != null)
		{
			// The result includes inactive children and the root itself, which is skipped below.
			Transform[] arr = PropBornRootPosition.gameObject.GetComponentsInChildren<Transform>(true);
			foreach (Transform t in arr)
			{
				if (t != PropBornRootPosition)
				{
					Vector3 v = t.transform.position;
					v.y += 10000;
					RaycastHit hit;
					bool ok = Physics.Raycast(new Ray(v, -Vector3.up), out hit, Mathf.Infinity, LayerManager.TerrainLayerMask);
					if (ok)
					{
						v = hit.point;
					}
					else
					{
						v = t.transform.position;
					}
					// Each point is dropped onto the terrain when the ray hits, or kept at its own
					// position otherwise, then raised half a unit.
					v.y += 0.5f;
					AllPropBornPositions.Add(v);
				}
			}
		}
	}

	public List<Vector3> GetAllPropBornPositions()
	{
		// Returns the internal list itself, so changes made by callers affect later reads.
		return AllPropBornPositions;
	}

}
