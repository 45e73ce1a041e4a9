/*
 * Holds the current level and the highest level as statics loaded from PlayerPrefs. The script
 * shows the current level in its TextMesh and keeps both values in range on every frame.
 */
using UnityEngine;

[System.Serializable]
public class Nivel : MonoBehaviour
{
	[System.NonSerialized]
	public static int nivel = 0;
	
	[System.NonSerialized]
	public static int nivelMaximo = 0;
	// Use this for initialization
	public virtual void Start () 
	{
		nivel = PlayerPrefs.GetInt ("nivel");
		nivelMaximo = PlayerPrefs.GetInt ("nivelMaximo");
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape)== true )Application.Quit();
		
		((TextMesh)transform.GetComponent(typeof(TextMesh))).text=nivel.ToString();
		// These clamps run after the text is set, so a 0 read from empty prefs can show for one
		// frame.
		if(nivel<1)nivel=1;
		if(nivelMaximo<1){nivelMaximo=1;PlayerPrefs.SetInt("nivelMaximo",1);}
		
		// nivelMaximo is kept at 12 or below, but nivel itself has no upper limit here.
		if(nivelMaximo>12)nivelMaximo=12;
	}
	
	public virtual void Main () {}
}
