/*
 * Builds one track chunk with three lanes, indexed 0 left, 1 center and 2 right in every per-lane
 * list. InitializeChunk finds the anchors and the three lane PathScripts. CreateSplines turns each
 * path into a CRSpline. CreateObstaclesAndFruit then places pooled GameUnits on one lane, pairing
 * spline positions with heights from the sampled mesh-height lists. PopulateColture fills the side
 * placeholders with scenery instances and collects their high placeholders, and DepopulateColture
 * returns those instances to the ResourceManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChunkController : MonoBehaviour {
	
	/* CHUNK SCENERY */
	
	public List<GameObject> bgObjsRGBA;
	public List<float> bgObjsFreq;
	public List<float> bgObjsRnd;

	
	/* CHUNK LANES */

	public bool[] lanesLocks = new bool[3];
	
	/// <summary>
	/// Unit names per lane, handed to GameUnitFactory. An empty list makes CreateObstaclesAndFruit
	/// skip that lane entirely, including fruit and tractor.
	/// </summary>
	public List<string> leftObstaclesArchive;
	public List<string> centerObstaclesArchive;
	public List<string> rightObstaclesArchive;
	
	/// <summary>
	/// Units spawned by CreateObstaclesAndFruit, one list per lane. InitializeChunk replaces these
	/// with fresh empty lists.
	/// </summary>
	public List<GameUnit> instantiatedLeftObstacles;
	public List<GameUnit> instantiatedCenterObstacles;
	public List<GameUnit> instantiatedRightObstacles;
	
	public List<GameObject> placeholdersLeft;
	public List<GameObject> placeholdersRight;
	/// <summary>
	/// PopulateColture fills this with one placeholder per scenery instance, left placeholders
	/// first and then right.
	/// </summary>
	public List<Transform> highPlaceHolders;
	
	public List<GameObject> instantiatedColtureObjects;
	
	public List<GameUnit> instantiatedFruit;
	
	
	
	/* CHUNK ORIENTATION */
	
	
	public List<PathScript> pathscripts;
	
	/// <summary>
	/// Index into LaneController.Self.fruits that picks the fruit name CreateObstaclesAndFruit
	/// spawns, so it must be below that list's count.
	/// </summary>
	public int myCurrentColture = 0;
	
	public Color _____DEBUG_____;
	
	public Transform AnchorStart;
	public Transform AnchorEnd;
	
	public List<CRSpline> splines;
	
	/// <summary>
	/// Per-lane height samples read by MyGetInterpolatedMeshHeight. A sample's index divided by the
	/// list length is its normalized position along the lane spline.
	/// </summary>
	public List<float> sampledMeshHeightsLeft;
	public List<float> sampledMeshHeightsCenter;
	public List<float> sampledMeshHeightsRight;
	
	public MeshFilter myMeshFilter;
	public Transform graphics;
	
	public MeshCollider myCollider;
	public Bounds myBounds;
	
	public int populatedColture = -1;
	
	public GameUnit trattoreGameUnityChunk = null;
	
	private void Awake()
	{
		InitializeChunk();
	}
	
	/// <summary>
	/// Must run before CreateSplines, which reads pathscripts. The Clear stops a repeated call from
	/// stacking extra lanes, and the order of the Add calls fixes the lane indices.
	/// </summary>
	public void InitializeChunk()
	{
		AnchorStart = transform.FindChild("AnchorStart").transform;
		AnchorEnd = transform.FindChild("AnchorEnd").transform;
		

		pathscripts.Clear();
		
		pathscripts.Add(transform.FindChild("Lanes/SplineLeft").GetComponent<PathScript>());
		pathscripts.Add(transform.FindChild("Lanes/SplineCenter").GetComponent<PathScript>());
		pathscripts.Add(transform.FindChild("Lanes/SplineRight").GetComponent<PathScript>());
		
		instantiatedLeftObstacles = new List<GameUnit>();
		instantiatedCenterObstacles = new List<GameUnit>();
		instantiatedRightObstacles = new List<GameUnit>();
		
		instantiatedFruit = new List<GameUnit>();
	}
	
	/// <summary>
	/// Needs InitializeChunk first. It must also run before CreateObstaclesAndFruit, because the
	/// height lookup reads splines by lane index.
	/// </summary>
	public void CreateSplines()
	{
		splines.Clear();
		splines.Add(PathToSpline(pathscripts[0].path));
		splines.Add(PathToSpline(pathscripts[1].path));
		splines.Add(PathToSpline(pathscripts[2].path));
	}
	
	
	/// <summary>
	/// Spreads _points evenly spaced slots over the lane and gives each slot at most one occupant,
	/// in three passes: obstacles, then fruit on the slots left over, then at most one tractor when
	/// _laneTrattore equals _lane. Each try rolls Random.Range(0, range) and spawns on 0, so a
	/// range of 4 gives one chance in four per try.
	/// </summary>
	public void CreateObstaclesAndFruit(int _points,
	                                    int _obstaclesRndRange,
	                                    int _fruitRndRange,
	                                    int _laneTrattore,
	                                    int _lane)
	{
		if(_points==0) {
			return;
		}
		
		switch(_lane)
		{
			case(0):	{if(leftObstaclesArchive.Count<1)return;} break;
			case(1):	{if(centerObstaclesArchive.Count<1)return;} break;
			case(2):	{if(rightObstaclesArchive.Count<1)return;} break;
			default: break;
		}
		
		List<float> points 		= new List<float>(_points);
		List<float> fruitPoints = new List<float>(_points);
		
		// With _points = 3 the step is 0.25, giving slots at 0.25, 0.5 and 0.75, so no slot sits
		// on a chunk end at 0 or 1.
		float pointsDistribution = 1.0f/(_points+1);
		
		float distribution = pointsDistribution;
		for(int i=0; i<_points; i++)
		{
			points.Add(distribution);
			fruitPoints.Add(distribution);
			distribution+=pointsDistribution;
		}
		
		for(int ii=0; ii<_points; ii++)
		{
			// A try may pick any remaining slot, and a spawn removes that slot, so two obstacles
			// never share a position. A miss leaves the slot free for fruit.
			int rndPoint = Random.Range(0,points.Count);
			
			int rndNum = Random.Range(0,_obstaclesRndRange);
			
			if(rndNum==0) //SPAWN OBSTACLE
			{
				Vector3 pos = MyGetInterpolatedMeshHeight(_lane, points[rndPoint]);
				Quaternion rot = Quaternion.identity;
				
				string _name = PickRandomObstacle(_lane);
				GameUnit o = GameUnitFactory.instantiateGameUnit(_name);
				
				switch(_lane)
				{
					case(0):	instantiatedLeftObstacles.Add(o); 	break;
					case(1):	instantiatedCenterObstacles.Add(o); 	break;
					case(2):	instantiatedRightObstacles.Add(o); 	break;
					default: break;
				}	
				
				o.gameObject.transform.position = pos;
				o.gameObject.transform.rotation = rot;
				
				points.RemoveAt(rndPoint);
			}	
		}
		
		if(points.Count<1) {
			return;
		}
		
		// Returning here skips the tractor pass as well as the fruit pass.
		if(LaneController.Self.fruits.Count<1) {
			return;
		}
		

		for(int ii=0; ii<_points; ii++)
		{		
			if(points.Count<1) {
				break;
			}
			
			int rndPoint = Random.Range(0,points.Count);
			
			
			int rndNumFruit = Random.Range(0,_fruitRndRange);
			if(rndNumFruit==0) //SPAWN FRUIT
			{
				Vector3 pos = MyGetInterpolatedMeshHeight(_lane, points[rndPoint]);
				Quaternion rot = Quaternion.identity;
				
				string _name = LaneController.Self.fruits[myCurrentColture];
				GameUnit o = GameUnitFactory.instantiateGameUnit(_name);
				
				o.gameObject.transform.position = pos;
				o.gameObject.transform.rotation = rot;
				
				instantiatedFruit.Add(o);
				
				points.RemoveAt(rndPoint);
			}
		}
		
		// A tractor needs a free slot and this lane to be the chosen one; -1 means no lane was
		// chosen.
		if(points.Count<1 || _laneTrattore==-1 || _laneTrattore!=_lane) {
			return;
		}

		if(LaneController.Self.trattore==null)
		{
			Debug.Log("Trattore not found");
			return;
		}
		
		int rndPointTrattore = Random.Range(0,points.Count);
		Vector3 posTrat = MyGetInterpolatedMeshHeight(_lane, points[rndPointTrattore]);
		
		GameUnit _trattore = GameUnitFactory.instantiateGameUnit("Trattore");
		_trattore.gameObject.transform.position = posTrat;
		// Faces the tractor along the spline tangent at its slot, then turns it 90 degrees around
		// world up. The two-argument RotateAround takes radians, hence the Deg2Rad.
		Vector3 trattoreDir = this.splines[_lane].Velocity(points[rndPointTrattore]).normalized;
		Debug.Log("ROT=" + trattoreDir);
		
		_trattore.gameObject.transform.localRotation = Quaternion.LookRotation(trattoreDir);
		_trattore.gameObject.transform.RotateAround(Vector3.up, -90f * Mathf.Deg2Rad);
		
		trattoreGameUnityChunk = _trattore;
		LaneController.Self.trattoreGameUnitLaneController = trattoreGameUnityChunk;
		
		points.RemoveAt(rndPointTrattore);
		
		// Cleared only after the tractor is placed and registered with LaneController.
		LaneController.Self.spawnTrattore = false;
	}
	
	
	/// <summary>
	/// Left placeholders add their instance's PHRight to highPlaceHolders, and right placeholders
	/// add their PHLeft. The Clear at the start drops the references from an earlier call without
	/// freeing them, so DepopulateColture must run first for those objects to go back to the
	/// ResourceManager.
	/// </summary>
	public void PopulateColture(string _coltureName, int _colture)
	{
		populatedColture = _colture;
		
		instantiatedColtureObjects.Clear();
		highPlaceHolders.Clear();
		
		foreach(GameObject placeholder in placeholdersLeft)
		{
			GameObject o = ResourceManager.loadAndInstantiateGameObject(_coltureName);
			
			ColtureBehaviour cb = o.GetComponent<ColtureBehaviour>();
			
			o.transform.position = placeholder.transform.position;
			o.transform.rotation = placeholder.transform.rotation;
			// Each axis gets its own factor in 0.9..1.1, so the instances vary in proportion as
			// well as in size.
			o.transform.localScale = new Vector3(Random.Range(0.9f, 1.1f),Random.Range(0.9f, 1.1f),Random.Range(0.9f, 1.1f));
			
			instantiatedColtureObjects.Add(o);
			highPlaceHolders.Add(cb.PHRight);
		}
		foreach(GameObject placeholder in placeholdersRight)
		{
			GameObject o = ResourceManager.loadAndInstantiateGameObject(_coltureName);
			
			ColtureBehaviour cb = o.GetComponent<ColtureBehaviour>();
			
			o.transform.position = placeholder.transform.position;
			o.transform.rotation = placeholder.transform.rotation;
			o.transform.localScale = new Vector3(Random.Range(0.9f, 1.1f),Random.Range(0.9f, 1.1f),Random.Range(0.9f, 1.1f));
			
			instantiatedColtureObjects.Add(o);
			highPlaceHolders.Add(cb.PHLeft);
		}
	}
    /// <summary>
    /// Frees the instances but keeps the list; the next PopulateColture call clears it.
    /// </summary>
    public void DepopulateColture()
    {
		foreach(GameObject obj in instantiatedColtureObjects)
		{
			ResourceManager.freeGameObject(obj);
		}
	}
	
	
	/// <summary>
	/// Returns the lane spline point at _pos01 and replaces its height with the mesh samples,
	/// linearly blended at the same fraction. With 20 samples and _pos01 = 0.33, 20*0.33 = 6.6, so
	/// samples 6 and 7 are blended at 0.6. At 0.25 the product is exactly 5, and sample 5 is used
	/// unchanged. An unknown lane returns Vector3.zero.
	/// </summary>
	private Vector3 MyGetInterpolatedMeshHeight(int _lane, float _pos01)
	{
		Vector3 p = Vector3.zero;
		
		switch(_lane)
		{
			//LEFT
			case(0):
			{
				int total = sampledMeshHeightsLeft.Count;
				int val1 = Mathf.FloorToInt(total*_pos01);
				int val2 = Mathf.CeilToInt(total*_pos01);
				
				float residual = (total*_pos01) - Mathf.FloorToInt(total*_pos01);
					
				float result = Mathf.Lerp(sampledMeshHeightsLeft[val1], sampledMeshHeightsLeft[val2], residual);
				
				p = splines[_lane].Interp(_pos01);
				p.y = result;
			}
			break;
			
			//CENTER
			case(1):
			{
				int total = sampledMeshHeightsCenter.Count;
				int val1 = Mathf.FloorToInt(total*_pos01);
				int val2 = Mathf.CeilToInt(total*_pos01);
				
				float residual = (total*_pos01) - Mathf.FloorToInt(total*_pos01);
					
				float result = Mathf.Lerp(sampledMeshHeightsCenter[val1], sampledMeshHeightsCenter[val2], residual);
				
				
				p = splines[_lane].Interp(_pos01);
				p.y = result;
			}
			break;
			
			
			//RIGHT
			case(2):
			{
				int total = sampledMeshHeightsRight.Count;
				int val1 = Mathf.FloorToInt(total*_pos01);
				int val2 = Mathf.CeilToInt(total*_pos01);
				
				float residual = (total*_pos01) - Mathf.FloorToInt(total*_pos01);
					
				float result = Mathf.Lerp(sampledMeshHeightsRight[val1], sampledMeshHeightsRight[val2], residual);
				
				p = splines[_lane].Interp(_pos01);
				p.y = result;
			}
			break;
			default: break;
		}
		return p;
	}
	
	
	/// <summary>
	/// Returns null for an unknown lane or an empty archive; otherwise returns a name chosen
	/// uniformly from that lane's archive.
	/// </summary>
	private string PickRandomObstacle(int _lane)
	{
		int count = -1;
		switch(_lane)
		{
			case(0):	count = leftObstaclesArchive.Count;		break;
			case(1):	count = centerObstaclesArchive.Count;		break;
			case(2):	count = rightObstaclesArchive.Count;		break;
			default: break;
		}
		
		if(count<1) {
			return null;
		}
		
		int rnd = Random.Range(0, count);
		
		string name = string.Empty;
		
		switch(_lane)
		{
			case(0):	name = leftObstaclesArchive[rnd];		break;
			case(1):	name = centerObstaclesArchive[rnd];		break;
			case(2):	name = rightObstaclesArchive[rnd];		break;
			default: break;
		}
		
		return name;
	}
	
	/// <summary>
	/// Chooses uniformly among all fruit names and does not use _lane. Returns null when the list
	/// is empty.
	/// </summary>
	private string PickRandomFruit(int _lane)
	{
		
		int count = LaneController.Self.fruits.Count;
		
		if(count<1) {
			return null;
		}
		
		int rnd = Random.Range(0, count);
		string name = LaneController.Self.fruits[rnd];
		
		return name;
	}
	
	/// <summary>
	/// Copies the world positions of the path transforms, in order, as the CRSpline control points.
	/// </summary>
	private CRSpline PathToSpline(List<Transform> _path)
	{
		Vector3[] points = new Vector3[_path.Count];
		
		for(int i=0; i<_path.Count; i++)
		{
			points[i] = _path[i].position;
		}
		
		CRSpline spline = new CRSpline(points);
		
		return spline;
	}
	
	private void Start ()
	{
	
	}
}
