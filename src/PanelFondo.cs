/*
 * Destroys its own object on the first frame after another script sets the static destruir flag.
 */
using UnityEngine;

[System.Serializable]
public class PanelFondo : MonoBehaviour 
{
	[System.NonSerialized]
	public static bool destruir= false;
	
	
	public virtual void Start () 
	{

	}
	
	public virtual void Update () 
	{
		if(destruir)
			{
				
				
				Destroy(this.gameObject);
			}
	}
	
	public virtual void Main () {}
}
