/*
 * The container for all tiles. It sits under the "manager" object and shrinks to 0.9/ImaX while
 * reajustar is set, so wider boards fit on screen.
 */
using UnityEngine;

[System.Serializable]
public class TodasImg : MonoBehaviour 
{
	public Manager manager;
	
	[System.NonSerialized]
	public static bool reajustar= false;
	
	public virtual void Start () 
	{
     transform.parent = GameObject.Find("manager").transform;
	}
	
	public virtual void Update () 
	{
		if(reajustar)
		{
			double s = 0.9f;
			
			// For example, ImaX 4 gives a scale of 0.225, and ImaX 7 gives about 0.129.
			s /= Manager.ImaX;
			
			transform.localScale = new Vector3((float)s,(float)s,1);
		}
		
		if(reajustar == false)transform.localScale = new Vector3(1,1,1);
	
	}
	
	public virtual void Main () 
	{
		manager = (Manager)gameObject.GetComponent("Manager");
	}
}
