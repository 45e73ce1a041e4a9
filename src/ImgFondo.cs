/*
 * A background tile that drifts upward and jumps back to the bottom once it passes y 1.23. At
 * random intervals of 0.6 to 3 seconds it swaps to a randomly picked texture. Its own timer, kept
 * by CalcularTiempo and ResetTime, decides when the next swap is due.
 */
using UnityEngine;

[System.Serializable]
public class ImgFondo : MonoBehaviour 
{
	public Texture img0;
    public Texture img1;
    public Texture img2;
    public Texture img3;
    public Texture img4;
    public Texture img5;
    public Texture img6;
    public Texture img7;
    public Texture img8;
    public Texture img9;
    public Texture img10;
    public Texture img11;
    public Texture img12;
    public Texture img13;
    public Texture img14;
    public Texture img15;
    
    public double Timepo =0;
    public int Minut = 0;
    public double PusarTimepo = 0;
    public double ReiniciarTimepo = 0;
    public int TimepoContinuo = 0;
    public double timer= 0;
    
    public virtual void Start () 
    {
        // With float arguments Random.Range includes both ends, so the first swap comes between
        // 0.6 and 3 seconds after the tile starts.
        timer = Random.Range(0.6f,3);
        ElegirImg();
    }
    
    public virtual void Update () 
    {
        CalcularTiempo();
        // The tile moves 0.1 units per second along its own up axis, while the wrap check below
        // reads its world y.
        transform.Translate(Vector3.up*Time.deltaTime*0.1f, Space.Self);
        // The tile wraps to y -1.36 and keeps its x and z.
        if(transform.position.y > 1.23f)transform.position=(new Vector3(transform.position.x,-1.36f,transform.position.z));
        if(Timepo >  timer)
            {
                    ElegirImg();
                    ResetTime();
                    
            }
    }
    
    public virtual void ElegirImg () 
    {
            // With int arguments Random.Range excludes the maximum, so num runs from 1 to 20.
            // Values 16 to 20 match no branch and keep the current texture.
            int num = Random.Range(1,21);
    		if (num == 0) renderer.material.mainTexture = img0;
    		else if (num == 1) renderer.material.mainTexture = img1;
            else if (num == 2) renderer.material.mainTexture = img2;
            else if (num == 3) renderer.material.mainTexture = img3;
            else if (num == 4) renderer.material.mainTexture = img4;
            else if (num == 5) renderer.material.mainTexture = img5;
            else if (num == 6) renderer.material.mainTexture = img6;
            else if (num == 7) renderer.material.mainTexture = img7;
            else if (num == 8) renderer.material.mainTexture = img8;
            else if (num == 9) renderer.material.mainTexture = img9;
            else if (num == 10) renderer.material.mainTexture = img10;
            else if (num == 11) renderer.material.mainTexture = img11;
            else if (num == 12) renderer.material.mainTexture = img12;
            else if (num == 13) renderer.material.mainTexture = img13;
            else if (num == 14) renderer.material.mainTexture = img14;
            else if (num == 15) renderer.material.mainTexture = img15;
            // Each swap draws a fresh interval, so tiles fall out of step with one another.
            timer = Random.Range(0.6f,3);
    }
    
	public virtual double CalcularTiempo ()
	{
		
                // This is the time elapsed since the last reset. The reset point is truncated to
                // whole seconds: a reset at Time.time 5.7 stores 5, so Timepo already reads 0.7
                // right afterwards.
                Timepo = Time.time-TimepoContinuo;

         return Timepo;
	}
	public virtual void ResetTime () {
		TimepoContinuo = (int)Time.time;
		Timepo=0;
	}
	
	
	public virtual void Main () 
    {
        
    }
}
