/*
 * Lays pooled tunnel segments, each cylinderLen units long, along z. Start places minCylinders
 * segments, then Generate runs every 2 seconds and adds one segment ahead for each segment this
 * object has advanced past. quickRestart removes the segments, cancels the timer and starts again.
 */
using UnityEngine;

public class GenerateCylinders : MonoBehaviour
{
	public static GenerateCylinders TheInstance;
	
	public GameObject tunnelParent;
	
	private int _lastPos = 0;
	private Transform myTransform;
	private Transform tunnelParentTransform;
	
	public GameObject cylinderPrefab;
	public GameObject cylinderPrefabSimple;
	
	private int iter;
	
	public int minCylinders = 5;
	public int cylinderLen = 36;
	
	public bool generateCylinders = true;
	
	public int currentPosition
	{
		get
		{
			// Truncates z, then divides by segment length: z 80 with length 36 gives 2.
			return (int)myTransform.localPosition.z / cylinderLen;
		}
	}
	
	private void Awake()
	{
		TheInstance = this;
		myTransform = this.gameObject.transform;
	}
	
	// Use this for initialization
	private void Start()
	{
		tunnelParentTransform = tunnelParent.transform;
		
		// generate cylinders
		generateStartingCylinders();
		_lastPos = 0;
		
		InvokeRepeating("Generate", 2f, 2f);
	}
	
	private void generateStartingCylinders()
	{
		for(iter = 0; iter < minCylinders; iter ++)
		{
			GenerateCylinder(iter);
		}
	}
	
	//***** methods *****//
	private void Generate()
	{
		// while the current position is past lastpos, generate a cylinder
		while(currentPosition > _lastPos)
		{
			// New segments keep minCylinders ahead: with 5, the first one added goes at index 5, z
			// 180.
			GenerateCylinder(minCylinders + _lastPos);
			++ _lastPos;
		}
	}
	
	private GameObject GenerateCylinder(int pos)
	{
		// When disabled, nothing is placed, but Generate still advances _lastPos.
		if(!generateCylinders)
		{
			return null;
		}
		
		GameObject cylinder;
		
		// The simple prefab is used only when additional effects are off and a simple prefab is
		// assigned.
		if(CrossLevelVariables.instance.additionalEffectsEnabled || cylinderPrefabSimple == null)
		{
			cylinder = ObjectPool.instance.GetObjectForType(cylinderPrefab.name, false); 
		}
		else
		{
			cylinder = ObjectPool.instance.GetObjectForType(cylinderPrefabSimple.name, false);
		}
		
		Transform cylinderTransform = cylinder.transform;
		cylinderTransform.localPosition = new Vector3(0, 2, (float)(pos * cylinderLen));
		cylinderTransform.parent = tunnelParentTransform;	
		
		return cylinder;
	}
	
	public void quickRestart()
	{
		DisappearWhenFar[] oldobjs = tunnelParent.GetComponentsInChildren<DisappearWhenFar>();
		
		foreach(DisappearWhenFar obj in oldobjs)
		{
			obj.remove();
		}
		
		// Cancelled before Start so that InvokeRepeating is not scheduled twice.
		CancelInvoke();
		
		Start();
	}
}
