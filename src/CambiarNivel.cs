/*
 * Clicking this object steps the shared static level by Subir: up by one only from levels 1
 * through nivelMaximo, and down by one only while the level is above 1.
 */
using UnityEngine;

[System.Serializable]
public class CambiarNivel : MonoBehaviour 
{
    public Nivel nivel;
    
    public int Subir= 1;
	
    public virtual void Start () 
	{
	}
    
    public virtual void OnMouseDown()
    {
        if(Subir==1  && Nivel.nivel<=Nivel.nivelMaximo && Nivel.nivel>0) 
        {
            Nivel.nivel+=Subir;
        }
        // Because the upward check allows nivel equal to nivelMaximo, stepping up can reach
        // nivelMaximo+1.
        if(Subir==-1 && Nivel.nivel>1) Nivel.nivel+=Subir;
    }
    
    public virtual void Main ()
    {
        nivel = (Nivel)gameObject.GetComponent("Nivel");
    }
}
