/*
 * A button that starts the next board. Pressing it sets Img.Destruir. Releasing it clears that
 * flag, tells the background panel to destroy itself, asks Manager to build tiles, and removes the
 * button's parent object.
 */
using UnityEngine;

[System.Serializable]
public class siguiente : MonoBehaviour 
{
    public Manager manager;
    
    public PanelFondo panelFondo;
    
    public Img img;
	
	public virtual void Start () {
	
	}
	
	public virtual void OnMouseUp()
    {
            
            Img.Destruir= false;
            PanelFondo.destruir = true;
            
            Manager.crearCubos= true;
            
            // Destroying the parent removes the whole banner this button belongs to, not just the
            // button.
            Destroy(transform.parent.gameObject);
    }
	
	public virtual void OnMouseDown () 
    {
        Img.Destruir = true;
    }
	
	public virtual void Main () 
	{
		manager = (Manager)gameObject.GetComponent("Manager");
		panelFondo = (PanelFondo)gameObject.GetComponent("PanelFondo");
		img = (Img)gameObject.GetComponent("Img");
	}
}
