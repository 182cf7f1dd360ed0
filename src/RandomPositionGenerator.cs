/*
 * Finds random ground points. It samples a ring around a centre, drops each sample onto the
 * terrain with a downward ray, and can keep only points the NavMeshAgent can reach. Begin must run
 * after a scene loads to set the world centre and radius. The agent stays disabled except during a
 * search.
 */
using UnityEngine;

public class RandomPositionGenerator : MonoBehaviour
{
	private NavMeshAgent mAgent;
	
	public float WorldRadius;
	public Vector3 worldCenter;
	public static RandomPositionGenerator Instance;
	
	public int MaxSeachCount = 100;
	public const float AddHeight = 0.2f;

	void Start ()
	{
		mAgent = gameObject.GetComponent<NavMeshAgent>();
		mAgent.enabled = false;
		Instance = this;
	}
	
	public Vector3 GetRandomPosition ()
	{
		return GetRandomPosition(worldCenter, 0, WorldRadius);
	}
		
	public Vector3 GetRandomPosition (Vector3 center, float minR, float MaxR, bool checkCanReach = true)
	{
		// The agent is enabled and moved to the centre so CalculatePath measures reachability from
		// there.
		mAgent.enabled = true;
		transform.position = center;
		bool find = false;
		// This value is returned unchanged if every sample misses the terrain until the try budget
		// runs out.
		Vector3 ret = worldCenter;
		NavMeshPath path = new NavMeshPath();
		int currSearchCount = MaxSeachCount;
		while (!find)
		{
			if (Scene.CurrentScene == null)
			{
				return Vector3.zero;
			}
			
			float angle = Random.Range(0.0f, 2 * Mathf.PI);
			Vector3 dir = new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle));

			float radom = Random.Range(minR, MaxR);
			Vector3 pos = center + dir * radom;
			// The ray starts far above the sample so it meets the highest terrain surface below
			// it.
			pos.y += 10000;
			RaycastHit hit;
			bool ok = Physics.Raycast(new Ray(pos, -Vector3.up), out hit, Mathf.Infinity, LayerManager.TerrainLayerMask);
			if (!ok)
			{
				if (--currSearchCount <= 0)
				{
					break;
				}
				continue;
			}
			
			ret = hit.point;
			ret.y += AddHeight;
			if (checkCanReach)
			{
				find = mAgent.CalculatePath(ret, path);
			}
			else
			{
				find = true;
			}

			// Each hit also costs one try. Once the budget is spent, the last ground point is
			// accepted even if it is unreachable.
			currSearchCount --;
			if (currSearchCount <= 0)
			{
				find = true;
				Debug.LogWarning("找不到合适的随机点");
			}
		}
		
		mAgent.enabled = false;
		return ret;
	}

	public Vector3 GetPlayerAroundRandomPosition()
	{
		return GetRandomPosition(GameManager.Instance.CurrentPlayer.transform.position, 1, 2);
	}
	
	public void Begin()
	{
		Bounds b = Utility.GetCombineRenderBound(Scene.CurrentScene.gameObject);
		Vector3 center = b.center;
		center.y += 10000;
		RaycastHit hit;
		bool ok = Physics.Raycast(new Ray(center, -Vector3.up), out hit, Mathf.Infinity, LayerManager.TerrainLayerMask);
		if (!ok)
		{
			Debug.LogError("error RandomPositionGenerator");
		}
		worldCenter = hit.point;
		transform.position = hit.point;
		Vector3 size = b.size;
		// This is the horizontal diagonal of the scene bounds; a 30 by 40 footprint gives 50.
		WorldRadius = Mathf.Sqrt(size.x * size.x + size.z * size.z);
	}
	public void End()
	{
		mAgent.enabled = false;
	}
}
